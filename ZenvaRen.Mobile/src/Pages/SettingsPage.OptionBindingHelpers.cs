/*
 * Returns a tappable settings option view model unchanged, typed as object, from a private nested
 * helper of the settings page.
 */
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Settings;
using Maui.Tabs;

namespace ZenvaRen.Mobile.Pages;

public partial class SettingsPage : LoginBasedPage, IMainTabbedPage
{
    private sealed partial class OptionBindingHelpers
    {
        private static object ToObject(TappableSettingsOptionViewModel option)
        {
            return option;
        }
    }
}
