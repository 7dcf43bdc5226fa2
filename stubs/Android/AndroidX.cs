// Stand-in for the AndroidX and Material members the app calls: NotificationCompat builds a notification,
// a custom tab's URL goes out as a view intent (to the browser: AndroidDevice.ExternalIntents), the widgets are plain views.
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Stubs;
using Android.Views;
using Android.Widget;

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public sealed class Builder : Java.Lang.Object
        {
            readonly Notification notification;

            public Builder(Context context, string channelId) { notification = new Notification { ChannelId = channelId }; }

            public Builder SetContentTitle(string? title) => With(() => notification.Title = title);
            public Builder SetContentText(string? text) => With(() => notification.Text = text);
            public Builder SetSmallIcon(int icon) => With(() => notification.SmallIcon = icon);
            public Builder SetAutoCancel(bool autoCancel) => With(() => notification.AutoCancel = autoCancel);
            public Builder SetShowWhen(bool show) => With(() => notification.ShowWhen = show);
            public Builder SetGroup(string? groupKey) => With(() => notification.Group = groupKey);
            public Builder SetContentIntent(PendingIntent? intent) => With(() => notification.ContentIntent = intent);
            /// <summary>
            /// Only a BigPictureStyle's picture is kept and any other style is dropped, whereas
            /// AndroidX applies whatever style is set.
            /// </summary>
            public Builder SetStyle(Style? style) => With(() => notification.BigPicture = (style as BigPictureStyle)?.Picture);
            public Notification Build() => notification;

            Builder With(System.Action set)
            {
                set();
                return this;
            }
        }

        public abstract class Style : Java.Lang.Object { }

        public sealed class BigPictureStyle : Style
        {
            internal Bitmap? Picture { get; private set; }

            public BigPictureStyle BigPicture(Bitmap? b)
            {
                Picture = b;
                return this;
            }
        }
    }
}

namespace AndroidX.Browser.CustomTabs
{
    public sealed class CustomTabsIntent : Java.Lang.Object
    {
        CustomTabsIntent(Intent intent) { Intent = intent; }

        public Intent Intent { get; }

        /// <summary>A view intent for the URL: the browser shows it, unless it is one of the app's own links.</summary>
        public void LaunchUrl(Context context, Android.Net.Uri url)
        {
            Intent.Data = url;
            AndroidDevice.Start(Intent);
        }

        public sealed class Builder : Java.Lang.Object
        {
            public int ToolbarColor { get; private set; }
            public int SecondaryToolbarColor { get; private set; }
            public int NavigationBarColor { get; private set; }
            public int NavigationBarDividerColor { get; private set; }
            public bool ShowTitle { get; private set; }

            public Builder SetToolbarColor(int color) { ToolbarColor = color; return this; }
            public Builder SetSecondaryToolbarColor(int color) { SecondaryToolbarColor = color; return this; }
            public Builder SetNavigationBarColor(int color) { NavigationBarColor = color; return this; }
            public Builder SetNavigationBarDividerColor(int color) { NavigationBarDividerColor = color; return this; }
            public Builder SetShowTitle(bool showTitle) { ShowTitle = showTitle; return this; }

            /// <summary>
            /// The colors and title set on the builder never reach the intent, which carries only
            /// the view action; AndroidX stores them as intent extras.
            /// </summary>
            public CustomTabsIntent Build() => new(new Intent(Intent.ActionView));
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Activity { }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context) { }
    }

    public class SwitchCompat : TextView
    {
        public SwitchCompat(Context context) : base(context) { }
        public Drawable TrackDrawable { get; } = new();
        public Drawable ThumbDrawable { get; } = new();
    }
}

namespace AndroidX.ViewPager2.Widget
{
    public class ViewPager2 : ViewGroup
    {
        public ViewPager2(Context context) : base(context) { }
        public int OffscreenPageLimit { get; set; } = -1;
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public class BottomNavigationView : ViewGroup
    {
        public BottomNavigationView(Context context) : base(context) { }
        public int ItemIconSize { get; set; }
        public int ItemTextAppearanceActive { get; set; }
        public int ItemTextAppearanceInactive { get; set; }
    }

    public class BottomNavigationItemView : ViewGroup
    {
        public BottomNavigationItemView(Context context) : base(context) { }
        public IMenuItem? ItemData { get; set; }
    }
}
