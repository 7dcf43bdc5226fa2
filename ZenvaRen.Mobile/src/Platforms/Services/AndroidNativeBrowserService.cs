/*
 * Opens a URL in an Android Custom Tab on top of the activity MAUI reports as current, coloured
 * with the two colours given at construction.
 */
using AndroidX.Browser.CustomTabs;
using ZenvaRen.Mobile.Services;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;

namespace ZenvaRen.Mobile.Platforms.Services
{
    public class AndroidNativeBrowserService : INativeEmbeddedBrowserService
    {
        private readonly Color barColor;
        private readonly Color barTextColor;

        public AndroidNativeBrowserService(Color barColor, Color barTextColor)
        {
            this.barColor = barColor;
            this.barTextColor = barTextColor;
        }

        public void OpenUrl(string url, bool noHistory = false, Action cancelAction = null)
        {
            var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;

            // With no current activity the URL is not opened and nothing is reported to the
            // caller.
            if (activity is null)
            {
                return;
            }

            var _linkIntentBuilder = new CustomTabsIntent.Builder();
            _linkIntentBuilder.SetToolbarColor(barColor.ToInt());
            _linkIntentBuilder.SetSecondaryToolbarColor(barTextColor.ToPlatform());
            _linkIntentBuilder.SetNavigationBarColor(barColor.ToPlatform());
            _linkIntentBuilder.SetNavigationBarDividerColor(barColor.ToPlatform());

            // Caution: if the linked webpage doesn't follow website best practice on sending proper HTML attributes or OpenGraph tags,
            // this can cause process/activity recreation after returning to the app.
            _linkIntentBuilder.SetShowTitle(true);

            var customTabsIntent = _linkIntentBuilder.Build();
            if (noHistory)
            {
                // With noHistory the tab's activity is not kept in the back stack once left.
                // ClearTop closes any activities above an existing instance of the launched
                // activity.
                customTabsIntent.Intent.AddFlags(global::Android.Content.ActivityFlags.NoHistory |
                                                 global::Android.Content.ActivityFlags.ClearTop);
            }

            customTabsIntent.Intent.PutExtra(global::Android.Content.Intent.ExtraReferrer,
                global::Android.Net.Uri.Parse("android-app://" + activity.PackageName));

            // The url string is parsed as is, with no checks before launch.
            customTabsIntent.LaunchUrl(activity, global::Android.Net.Uri.Parse(url));
        }
    }
}
