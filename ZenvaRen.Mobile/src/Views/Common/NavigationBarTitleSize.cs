namespace ZenvaRen.Mobile.Views.Common;

/// <summary>
/// The text size of a CustomNavigationBar's title.
/// </summary>
public enum NavigationBarTitleSize
{
    Small,
    Large
}
