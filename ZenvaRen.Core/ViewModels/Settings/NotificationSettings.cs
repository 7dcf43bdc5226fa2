using ZenvaRen.Core.Services;

namespace ZenvaRen.Core.ViewModels.Settings;

/// <summary>
/// The notification settings the user chooses: reminders and marketing.
/// </summary>
internal static class NotificationSettings
{
    /// <summary>
    /// Each option writes its setting to the app config, turns notifications on overall when it is
    /// turned on, and updates the push subscriptions; turnedOn runs after an option is turned on.
    /// </summary>
    public static List<TogglableSettingsOptionViewModel> Options(IAppConfig appConfig, INotificationRuntime notificationRuntime,
        Action<TogglableSettingsOptionViewModel> turnedOn)
    {
        TogglableSettingsOptionViewModel reminders = null, marketing = null;
        reminders = new TogglableSettingsOptionViewModel(Strings.ReminderNotifications, Strings.ReminderNotificationsDescription,
            () => appConfig.AllNotificationsAllowed && appConfig.RemindersNotificationsAllowed,
            value => Write(() => appConfig.RemindersNotificationsAllowed = value, value, reminders));
        marketing = new TogglableSettingsOptionViewModel(Strings.MarketingNotifications, Strings.MarketingNotificationsDescription,
            () => appConfig.AllNotificationsAllowed && appConfig.MarketingNotificationsAllowed,
            value => Write(() => appConfig.MarketingNotificationsAllowed = value, value, marketing));
        return [reminders, marketing];

        void Write(Action write, bool value, TogglableSettingsOptionViewModel option)
        {
            write();
            if (value)
            {
                appConfig.AllNotificationsAllowed = true;
            }
            notificationRuntime.UpdateAll();
            if (value)
            {
                turnedOn(option);
            }
        }
    }
}
