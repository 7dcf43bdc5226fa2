// Stand-in for the Braze Android SDK members the app calls, and the BrazeAnalytics wrapper: user, token, push
// subscription and attribute changes are recorded in AndroidDevice.Calls; a Braze push message is shown by Braze itself
// and, when tapped, goes through the deep-link handler the app registered.
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Stubs;
using AndroidX.Core.App;
using Com.Braze.Enums;
using Com.Braze.Events;
using Com.Braze.UI.Actions;
using Firebase.Messaging;
using Uri = Android.Net.Uri;

namespace Com.Braze
{
    public sealed class Braze : Java.Lang.Object
    {
        static readonly Braze instance = new();
        string? registeredPushToken;

        Braze() { }

        public static Braze? GetInstance(Context context) => instance;

        public BrazeUser CurrentUser { get; } = new();

        public string? RegisteredPushToken
        {
            get => registeredPushToken;
            set
            {
                registeredPushToken = value;
                Record(nameof(RegisteredPushToken), value);
            }
        }

        public void ChangeUser(string userId, string? sdkAuthSignature)
        {
            CurrentUser.UserId = userId;
            Record(nameof(ChangeUser), userId, sdkAuthSignature);
        }

        public void SetSdkAuthenticationSignature(string signature) => Record(nameof(SetSdkAuthenticationSignature), signature);
        public void SubscribeToSdkAuthenticationFailures(IEventSubscriber subscriber) => Record(nameof(SubscribeToSdkAuthenticationFailures), subscriber);

        internal static void Record(string method, params object?[] args) => AndroidDevice.Record(nameof(Braze), method, args);
    }

    public sealed class BrazeUser : Java.Lang.Object
    {
        internal BrazeUser() { }

        public string? UserId { get; internal set; }

        public bool SetPushNotificationSubscriptionType(NotificationSubscriptionType notificationSubscriptionType)
        {
            // Always answers true in this stub, whereas Braze's own method answers false when it
            // cannot apply the change.
            Braze.Record(nameof(SetPushNotificationSubscriptionType), UserId, notificationSubscriptionType);
            return true;
        }

        public bool AddToCustomAttributeArray(string key, string value)
        {
            Braze.Record(nameof(AddToCustomAttributeArray), UserId, key, value);
            return true;
        }
    }

    public interface IBrazeDeeplinkHandler : IJavaObject
    {
        UriAction? CreateUriActionFromUri(Uri uri, Bundle? extras, bool openInWebView, Channel channel);
        UriAction? CreateUriActionFromUrlString(string url, Bundle? extras, bool openInWebView, Channel channel);
        int GetIntentFlags(IntentFlagPurpose intentFlagPurpose);
        void GotoNewsFeed(Context context, NewsfeedAction newsfeedAction);
        void GotoUri(Context context, UriAction uriAction);

        public enum IntentFlagPurpose { UriActionOpenWithActionView }
    }

    /// <summary>Braze opens a session for each activity the app starts.</summary>
    public class BrazeActivityLifecycleCallbackListener : Java.Lang.Object, Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// Only activity creation is handled here, and it records an opened session; Braze's
        /// listener opens the session in OnActivityStarted and closes it in OnActivityStopped, so
        /// no session is ever closed in this stub.
        /// </summary>
        public void OnActivityCreated(Activity activity, Bundle? savedInstanceState) => Braze.Record("OpenSession", activity);
    }
}

namespace Com.Braze.Enums
{
    public sealed class NotificationSubscriptionType : Java.Lang.Enum
    {
        NotificationSubscriptionType(string name) : base(name) { }
        public static NotificationSubscriptionType OptedIn { get; } = new("OPTED_IN");
        public static NotificationSubscriptionType Unsubscribed { get; } = new("UNSUBSCRIBED");
    }

    public sealed class Channel : Java.Lang.Enum
    {
        Channel(string name) : base(name) { }
        public static Channel Push { get; } = new("PUSH");
    }
}

namespace Com.Braze.Events
{
    public interface IEventSubscriber : IJavaObject
    {
        void Trigger(Java.Lang.Object message);
    }
}

namespace Com.Braze.UI
{
    public static class BrazeDeeplinkHandler
    {
        internal static IBrazeDeeplinkHandler? Custom { get; private set; }

        public static void SetBrazeDeeplinkHandler(IBrazeDeeplinkHandler brazeDeeplinkHandler) => Custom = brazeDeeplinkHandler;
    }
}

namespace Com.Braze.UI.Actions
{
    public class UriAction : Java.Lang.Object
    {
        /// <summary>
        /// Only the URI is kept: the extras, the web-view choice and the channel are dropped, so
        /// Execute always uses a view intent where Braze can open the link in its in-app web view.
        /// </summary>
        public UriAction(Uri uri, Bundle? extras, bool useWebView, Channel channel) { Uri = uri; }

        public Uri Uri { get; set; }

        /// <summary>Opens the URI with a view intent: an app activity whose filter matches, else outside the app.</summary>
        public void Execute(Context context) => context.StartActivity(new Intent(Intent.ActionView, Uri).AddFlags(ActivityFlags.NewTask));
    }

    public class NewsfeedAction : Java.Lang.Object { }
}

namespace Com.Braze.Push
{
    public class BrazeFirebaseMessagingService : FirebaseMessagingService
    {
        const string Channel = "com_appboy_default_notification_channel";
        static int notificationId;

        /// <summary>A Braze push ("_ab" = "true") is shown by Braze (title "t", text "a"); a tap opens its deep link ("uri") through the app's handler, or the app.</summary>
        public static bool HandleBrazeRemoteMessage(Context context, RemoteMessage remoteMessage)
        {
            string? Get(string key) => remoteMessage.Data.TryGetValue(key, out var value) ? value : null;
            if (Get("_ab") != "true")
                return false;
            var manager = NotificationManager.FromContext(context);
            if (manager.GetNotificationChannel(Channel) == null)
                manager.CreateNotificationChannel(new NotificationChannel(Channel, "General", NotificationImportance.Default));
            var uri = Get("uri");
            var notification = new NotificationCompat.Builder(context, Channel)
                .SetContentTitle(Get("t"))
                .SetContentText(Get("a"))
                .SetAutoCancel(true)
                .SetContentIntent(PendingIntent.ForCallback(() => Open(context, uri)))
                .Build();
            manager.Notify(null, Interlocked.Increment(ref notificationId), notification);
            Braze.Record(nameof(HandleBrazeRemoteMessage), uri);
            return true;
        }

        static void Open(Context context, string? uri)
        {
            var handler = UI.BrazeDeeplinkHandler.Custom;
            if (uri == null)
                AndroidDevice.Launch();
            else if (handler?.CreateUriActionFromUrlString(uri, null, false, Enums.Channel.Push) is { } action)
                handler.GotoUri(context, action);
            else
                new UriAction(Uri.Parse(uri), null, false, Enums.Channel.Push).Execute(context);
        }
    }
}

namespace BrazeAnalytics
{
    /// <summary>The cross-platform Braze wrapper: Braze is the SDK for the app's context.</summary>
    public static class BrazeBinding
    {
        public static Com.Braze.Braze Braze => Com.Braze.Braze.GetInstance(Android.App.Application.Context)!;
    }
}
