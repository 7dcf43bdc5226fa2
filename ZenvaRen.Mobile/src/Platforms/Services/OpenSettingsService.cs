/*
 * Opens this app's details screen in Android system settings. It starts from the current MAUI
 * activity with a package: URI built from the application's package name.
 */
using Android.Content;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Mobile.Platforms.Services
{
    public class OpenSettingsService : IOpenSystemAppSettingsService
    {
        public void OpenSystemAppSettings()
        {
            var currentActivity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;

            var intent = new Intent(global::Android.Provider.Settings.ActionApplicationDetailsSettings, global::Android.Net.Uri.Parse("package:" + global::Android.App.Application.Context.PackageName));
            currentActivity.StartActivity(intent);
        }
    }
}
