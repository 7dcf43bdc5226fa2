namespace ZenvaRen.Core.Navigation;

/// <summary>
/// The tabs of the main tabbed page.
/// </summary>
public enum Tab
{
    Home,
    Dashboard,
    Quotes,
    Quote,
    Reminders,
    Rewards,
    Settings,
    Tools,
    Payment,
    MyAccount,
    Feed
}
