// Stand-in for Google Play services, Firebase and Play Core as the app calls them: calls are recorded in
// AndroidDevice.Calls; remote config fetches ZENVAREN_REMOTE_CONFIG's values, else answers its defaults; a dynamic link
// is read from the long link itself; FirebaseMessagingService.Deliver hands a data message to the app's messaging service; the in-app
// review flow is requested and launched.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Stubs;
using Java.Lang;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    public sealed class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new();

        /// <summary>This device has Play services.</summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
    }
}

namespace Android.Gms.Tasks
{
    public class Task : Java.Lang.Object
    {
        internal Task(System.Threading.Tasks.Task<Java.Lang.Object?> result) { Result = result; }
        internal System.Threading.Tasks.Task<Java.Lang.Object?> Result { get; }
        internal static Task Completed(Java.Lang.Object? result) => new(System.Threading.Tasks.Task.FromResult(result));
    }
}

namespace Android.Gms.Extensions
{
    public static class TasksExtensions
    {
        public static System.Threading.Tasks.Task AsAsync(this Android.Gms.Tasks.Task task) => task.Result;

        public static async System.Threading.Tasks.Task<TResult?> AsAsync<TResult>(this Android.Gms.Tasks.Task task) where TResult : class, IJavaObject =>
            await task.Result as TResult;

        public static TaskAwaiter<Java.Lang.Object?> GetAwaiter(this Android.Gms.Tasks.Task task) => task.Result.GetAwaiter();
    }
}

namespace Firebase
{
    public sealed class FirebaseApp : Java.Lang.Object
    {
        static readonly Lazy<FirebaseApp> instance = new(() => new FirebaseApp());

        FirebaseApp() { }

        /// <summary>The default app; Firebase's start-up provider creates it with the process.</summary>
        public static FirebaseApp Instance => instance.Value;

        public static FirebaseApp? InitializeApp(Context context) => instance.Value;
    }
}

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics instance = new();

        FirebaseAnalytics() { }

        public static FirebaseAnalytics GetInstance(Context context) => instance;

        public void SetUserId(string? id) => AndroidDevice.Record(nameof(FirebaseAnalytics), nameof(SetUserId), id);
        public void SetUserProperty(string name, string? value) => AndroidDevice.Record(nameof(FirebaseAnalytics), nameof(SetUserProperty), name, value);
        public void LogEvent(string name, Bundle? parameters) => AndroidDevice.Record(nameof(FirebaseAnalytics), nameof(LogEvent), name, parameters);

        public static class Event
        {
            public const string ScreenView = "screen_view";
        }
    }
}

namespace Firebase.Crashlytics
{
    public sealed class FirebaseCrashlytics : Java.Lang.Object
    {
        FirebaseCrashlytics() { }

        public static FirebaseCrashlytics Instance { get; } = new();

        public void SetUserId(string identifier) => AndroidDevice.Record(nameof(FirebaseCrashlytics), nameof(SetUserId), identifier);
        /// <summary>
        /// Records the wrapped .NET exception when the Throwable carries one, not the Throwable
        /// itself that Crashlytics would receive.
        /// </summary>
        public void RecordException(Throwable throwable) => AndroidDevice.Record(nameof(FirebaseCrashlytics), nameof(RecordException), throwable.InnerException ?? throwable);
        public void SetCustomKey(string key, string? value) => AndroidDevice.Record(nameof(FirebaseCrashlytics), nameof(SetCustomKey), key, value);
    }
}

namespace Firebase.Messaging
{
    public sealed class FirebaseMessaging : Java.Lang.Object
    {
        readonly HashSet<string> topics = new();

        FirebaseMessaging() { }

        public static FirebaseMessaging Instance { get; } = new();

        /// <summary>The topics this device is subscribed to.</summary>
        public IReadOnlyCollection<string> Topics { get { lock (topics) return topics.ToList(); } }

        public Android.Gms.Tasks.Task SubscribeToTopic(string topic) => Change(topic, true, nameof(SubscribeToTopic));
        public Android.Gms.Tasks.Task UnsubscribeFromTopic(string topic) => Change(topic, false, nameof(UnsubscribeFromTopic));

        Android.Gms.Tasks.Task Change(string topic, bool subscribe, string method)
        {
            lock (topics)
                _ = subscribe ? topics.Add(topic) : topics.Remove(topic);
            AndroidDevice.Record(nameof(FirebaseMessaging), method, topic);
            // Completes at once with no server call; FCM's task completes only after the change
            // reaches its servers, and it can fail.
            return Android.Gms.Tasks.Task.Completed(null);
        }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnNewToken(string token) { }
        public virtual void OnMessageReceived(RemoteMessage message) { }

        /// <summary>FCM hands a message to the app's messaging service (the one its manifest declares).</summary>
        public static void Deliver(RemoteMessage message) => AppService().OnMessageReceived(message);

        /// <summary>FCM gives the app a new registration token.</summary>
        public static void DeliverNewToken(string token) => AppService().OnNewToken(token);

        /// <summary>
        /// Android creates the declared service and runs its OnCreate; here each delivery
        /// constructs a new instance and no lifecycle method is called.
        /// </summary>
        static FirebaseMessagingService AppService() => (FirebaseMessagingService)Activator.CreateInstance(AndroidDevice.Components<FirebaseMessagingService>().Single())!;
    }

    public sealed class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data) { Data = data; }
        public IDictionary<string, string> Data { get; }
    }
}

namespace Firebase.RemoteConfig
{
    /// <summary>The config server's values are ZENVAREN_REMOTE_CONFIG's (key=value,...): a fetch activates them, else the getters answer the defaults set (or false, 0, "").</summary>
    public sealed class FirebaseRemoteConfig : Java.Lang.Object
    {
        static readonly FirebaseRemoteConfig instance = new();
        static readonly string[] trueValues = { "1", "true", "t", "yes", "y", "on" };
        readonly ConcurrentDictionary<string, string> defaults = new();
        Dictionary<string, string> activated = new();

        FirebaseRemoteConfig() { }

        public static FirebaseRemoteConfig GetInstance(FirebaseApp app) => instance;

        public bool GetBoolean(string key) => trueValues.Contains(Value(key).ToLowerInvariant());
        public double GetDouble(string key) => double.TryParse(Value(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
        public long GetLong(string key) => long.TryParse(Value(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;
        public string GetString(string key) => Value(key);

        public Android.Gms.Tasks.Task SetConfigSettingsAsync(FirebaseRemoteConfigSettings settings)
        {
            // The interval is only recorded: FetchAndActivate never throttles in this stub, while
            // Firebase skips a server fetch made within the minimum interval and serves cached
            // values.
            AndroidDevice.Record(nameof(FirebaseRemoteConfig), nameof(SetConfigSettingsAsync), settings.MinimumFetchIntervalInSeconds);
            return Android.Gms.Tasks.Task.Completed(null);
        }

        public Android.Gms.Tasks.Task SetDefaultsAsync(IDictionary<string, Java.Lang.Object> defaults)
        {
            foreach (var pair in defaults)
                this.defaults[pair.Key] = pair.Value.ToString()!;
            return Android.Gms.Tasks.Task.Completed(null);
        }

        /// <summary>Activates the server's values; completes with whether there were any.</summary>
        public Android.Gms.Tasks.Task FetchAndActivate()
        {
            AndroidDevice.Record(nameof(FirebaseRemoteConfig), nameof(FetchAndActivate));
            activated = (Environment.GetEnvironmentVariable("ZENVAREN_REMOTE_CONFIG") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split('=', 2)).ToDictionary(p => p[0].Trim(), p => p.ElementAtOrDefault(1)?.Trim() ?? "");
            // Answers true on each fetch that found values; Firebase answers false when the
            // fetched values were already active.
            return Android.Gms.Tasks.Task.Completed(activated.Count > 0);
        }

        string Value(string key) => activated.GetValueOrDefault(key) ?? defaults.GetValueOrDefault(key) ?? "";
    }

    public sealed class FirebaseRemoteConfigSettings : Java.Lang.Object
    {
        FirebaseRemoteConfigSettings(long minimumFetchIntervalInSeconds) { MinimumFetchIntervalInSeconds = minimumFetchIntervalInSeconds; }

        public long MinimumFetchIntervalInSeconds { get; }

        public sealed class Builder : Java.Lang.Object
        {
            long minimumFetchInterval = 43200;

            public Builder SetMinimumFetchIntervalInSeconds(long duration)
            {
                minimumFetchInterval = duration;
                return this;
            }

            public FirebaseRemoteConfigSettings Build() => new(minimumFetchInterval);
        }
    }
}

namespace Firebase.DynamicLinks
{
    public sealed class FirebaseDynamicLinks : Java.Lang.Object
    {
        FirebaseDynamicLinks() { }

        public static FirebaseDynamicLinks Instance { get; } = new();

        /// <summary>A long dynamic link carries its deep link in "link" and its campaign in utm_* parameters; other intents have no link (null).</summary>
        public Android.Gms.Tasks.Task GetDynamicLink(Intent intent)
        {
            // Only the long link's own query is read: a short link, which Firebase resolves over
            // the network, gives null here.
            var deepLink = intent.Data?.GetQueryParameter("link");
            if (deepLink == null)
                return Android.Gms.Tasks.Task.Completed(null);
            var extensions = new Bundle();
            var campaign = new Bundle();
            foreach (var key in new[] { "source", "medium", "campaign" })
                if (intent.Data!.GetQueryParameter("utm_" + key) is { } value)
                    campaign.PutString(key, value);
            if (campaign.KeySet().Count > 0)
            {
                var scionData = new Bundle();
                scionData.Put("_cmp", campaign);
                extensions.Put("scionData", scionData);
            }
            return Android.Gms.Tasks.Task.Completed(new PendingDynamicLinkData(Android.Net.Uri.Parse(deepLink), extensions));
        }
    }

    public sealed class PendingDynamicLinkData : Java.Lang.Object
    {
        internal PendingDynamicLinkData(Android.Net.Uri link, Bundle extensions)
        {
            Link = link;
            Extensions = extensions;
        }

        public Android.Net.Uri Link { get; }
        public Bundle Extensions { get; }
    }
}

namespace Xamarin.Google.Android.Play.Core.Tasks
{
    public interface IOnCompleteListener : IJavaObject
    {
        void OnComplete(Task task);
    }

    /// <summary>A completed Play task; a listener added is called with it.</summary>
    public class Task : Java.Lang.Object
    {
        readonly Java.Lang.Object? result;

        internal Task(Java.Lang.Object? result) { this.result = result; }

        public bool IsSuccessful => true;
        public Java.Lang.Object? GetResult(Class exceptionType) => result;

        public Task AddOnCompleteListener(IOnCompleteListener listener)
        {
            // The listener runs at once on the calling thread, before AddOnCompleteListener
            // returns; Play Core calls it on the main thread once the task finishes.
            listener.OnComplete(this);
            return this;
        }
    }
}

namespace Xamarin.Google.Android.Play.Core.Review
{
    public interface IReviewManager : IJavaObject
    {
        Tasks.Task RequestReviewFlow();
        Tasks.Task LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo);
    }

    public sealed class ReviewInfo : Java.Lang.Object
    {
        internal ReviewInfo() { }
    }

    public static class ReviewManagerFactory
    {
        public static IReviewManager Create(Context context) => new ReviewManager();

        sealed class ReviewManager : Java.Lang.Object, IReviewManager
        {
            public Tasks.Task RequestReviewFlow()
            {
                AndroidDevice.Record(nameof(ReviewManager), nameof(RequestReviewFlow));
                return new Tasks.Task(new ReviewInfo());
            }

            /// <summary>The store's review card is shown over the activity.</summary>
            public Tasks.Task LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo)
            {
                AndroidDevice.Record(nameof(ReviewManager), nameof(LaunchReviewFlow), activity);
                return new Tasks.Task(null);
            }
        }
    }
}
