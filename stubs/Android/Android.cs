// Stand-in for the Android SDK (Mono.Android) members the app calls: Android.App, Content, OS, Net, Provider, Util.
// They act like the device: a posted notification is listed (NotificationManager.Posted) and can be tapped, an alarm
// sends its PendingIntent after its delay, an intent reaches its activity or receiver, a permission prompt is answered
// by AndroidDevice.PermissionAnswer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Stubs;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string? Label { get; set; }
        public string? Theme { get; set; }
        public string? Icon { get; set; }
        public string? RoundIcon { get; set; }
        public bool MainLauncher { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public bool Exported { get; set; }
        public bool NoHistory { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[]? Categories { get; set; }
        public string? DataScheme { get; set; }
        public string? DataHost { get; set; }
        public string[]? DataHosts { get; set; }
        public string? DataPath { get; set; }
        public bool AutoVerify { get; set; }

        /// <summary>Action, then scheme, host and path of the data (a filter with no data matches only intents with none).</summary>
        internal bool Matches(Intent intent)
        {
            // Categories are never checked, so a filter matches without listing the intent's
            // categories, whereas Android requires every category of the intent to appear in the
            // filter (and, for activity starts, the default category).
            if (!Actions.Contains(intent.Action) || (intent.Data == null) != (DataScheme == null))
                return false;
            if (intent.Data == null)
                return true;
            var hosts = DataHosts ?? (DataHost == null ? null : new[] { DataHost });
            return intent.Data.Scheme == DataScheme
                && (hosts == null || hosts.Contains(intent.Data.Host))
                && (DataPath == null || intent.Data.Path == DataPath);
        }
    }

    public class Activity : Context
    {
        Window? window;

        public Intent? Intent { get; set; }
        public Window Window => window ??= new Window(this);
        public View? CurrentFocus { get; internal set; }

        protected virtual void OnCreate(Bundle? savedInstanceState) { }
        protected virtual void OnNewIntent(Intent? intent) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        /// <summary>The system prompt: the user answers each permission (AndroidDevice.PermissionAnswer), then the result comes back here.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // The answer comes back synchronously, inside this call, before RequestPermissions
            // returns; on Android the prompt is shown and OnRequestPermissionsResult runs later.
            var results = permissions.Select(p => AndroidDevice.GrantedPermissions.Contains(p) || AndroidDevice.PermissionAnswer(p) ? Permission.Granted : Permission.Denied).ToArray();
            for (var i = 0; i < permissions.Length; i++)
                if (results[i] == Permission.Granted)
                    AndroidDevice.GrantedPermissions.Add(permissions[i]);
            OnRequestPermissionsResult(requestCode, permissions, results);
        }

        /// <summary>
        /// Only takes the activity off the stack; no OnPause, OnStop or OnDestroy is called, unlike
        /// Android.
        /// </summary>
        public void Finish() => AndroidDevice.Finish(this);

        internal void PerformCreate()
        {
            Application.ActivityCreated(this);
            // Only OnCreate runs; Android also goes on to OnStart and OnResume.
            OnCreate(null);
        }

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
    }

    public class Application : Context
    {
        static Application? current;
        static readonly Lazy<Application> processContext = new(() => new Application(0));
        readonly List<IActivityLifecycleCallbacks> callbacks = new();

        public Application() { current = this; }
        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { current = this; }
        Application(int processOnly) { }

        /// <summary>The application context: the app's Application once created, else a plain one for the process.</summary>
        public static Android.Content.Context Context => current ?? processContext.Value;
        internal static Application? Instance => current;

        internal static void Exit() => current = null;

        public virtual void OnCreate() { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            lock (callbacks)
                callbacks.Add(callback);
        }

        internal static void ActivityCreated(Activity activity)
        {
            if (current == null)
                return;
            lock (current.callbacks)
                foreach (var callback in current.callbacks.ToList())
                    callback.OnActivityCreated(activity, null);
        }

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle? savedInstanceState);
        }
    }

    public class Service : Context { }

    public enum NotificationImportance { None = 0, Min = 1, Low = 2, Default = 3, High = 4 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; set; }
        public string? Description { get; set; }
        public NotificationImportance Importance { get; set; }
    }

    /// <summary>A built notification (NotificationCompat.Builder fills it).</summary>
    public sealed class Notification : Java.Lang.Object
    {
        internal Notification() { }
        public string? ChannelId { get; internal set; }
        public string? Title { get; internal set; }
        public string? Text { get; internal set; }
        public int SmallIcon { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public bool ShowWhen { get; internal set; }
        public string? Group { get; internal set; }
        public PendingIntent? ContentIntent { get; internal set; }
        public Android.Graphics.Bitmap? BigPicture { get; internal set; }
        public override string ToString() => $"{Title}: {Text}";
    }

    /// <summary>A notification in the shade: tag and id as posted.</summary>
    public sealed record PostedNotification(string? Tag, int Id, Notification Notification);

    public sealed class NotificationManager : Java.Lang.Object
    {
        static readonly NotificationManager instance = new();
        readonly Dictionary<string, NotificationChannel> channels = new();
        readonly List<PostedNotification> posted = new();

        NotificationManager() { }

        public static NotificationManager FromContext(Android.Content.Context context) => instance;

        /// <summary>The notifications showing, oldest first.</summary>
        public IReadOnlyList<PostedNotification> Posted { get { lock (posted) return posted.ToList(); } }

        public NotificationChannel? GetNotificationChannel(string channelId)
        {
            lock (channels)
                return channels.GetValueOrDefault(channelId);
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (channels)
                channels[channel.Id] = channel;
        }

        /// <summary>From Android 13 notifications are off until POST_NOTIFICATIONS is granted.</summary>
        public bool AreNotificationsEnabled() =>
            Build.VERSION.SdkInt < BuildVersionCodes.Tiramisu || AndroidDevice.GrantedPermissions.Contains(Manifest.Permission.PostNotifications);

        /// <summary>Shows the notification, replacing one with the same tag and id; dropped when notifications are off or (API 26+) its channel is missing or blocked.</summary>
        public void Notify(string? tag, int id, Notification notification)
        {
            var channel = GetNotificationChannel(notification.ChannelId ?? "");
            if (!AreNotificationsEnabled() || (Build.VERSION.SdkInt >= BuildVersionCodes.O && (channel == null || channel.Importance == NotificationImportance.None)))
                return;
            lock (posted)
            {
                posted.RemoveAll(p => p.Tag == tag && p.Id == id);
                posted.Add(new PostedNotification(tag, id, notification));
            }
        }

        /// <summary>The user taps a notification: its content intent is sent and, if auto-cancel, it leaves the shade.</summary>
        public void Tap(PostedNotification notification)
        {
            if (notification.Notification.AutoCancel)
                lock (posted)
                    posted.Remove(notification);
            notification.Notification.ContentIntent?.Send();
        }
    }

    [Flags]
    public enum PendingIntentFlags { Immutable = 0x4000000, UpdateCurrent = 0x8000000, OneShot = 0x40000000 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        static readonly List<PendingIntent> live = new();
        readonly int requestCode;
        readonly bool broadcast;
        readonly PendingIntentFlags flags;
        readonly Action? onSend;

        PendingIntent(int requestCode, Intent intent, PendingIntentFlags flags, bool broadcast)
        {
            this.requestCode = requestCode;
            Intent = intent;
            this.flags = flags;
            this.broadcast = broadcast;
        }

        PendingIntent(Action onSend) : this(0, new Intent(), 0, false) { this.onSend = onSend; }

        internal Intent Intent { get; private set; }

        public static PendingIntent GetActivity(Android.Content.Context context, int requestCode, Intent intent, PendingIntentFlags flags) => Get(requestCode, intent, flags, false);
        public static PendingIntent GetBroadcast(Android.Content.Context context, int requestCode, Intent intent, PendingIntentFlags flags) => Get(requestCode, intent, flags, true);

        /// <summary>A PendingIntent SDK code sends to itself (e.g. a Braze notification's tap).</summary>
        internal static PendingIntent ForCallback(Action onSend) => new(onSend);

        /// <summary>An equal one still alive (same kind, request code, action, data and component) is the same token, keeping its extras unless UpdateCurrent.</summary>
        static PendingIntent Get(int requestCode, Intent intent, PendingIntentFlags flags, bool broadcast)
        {
            lock (live)
            {
                var existing = live.FirstOrDefault(p => p.broadcast == broadcast && p.requestCode == requestCode && p.Intent.FilterEquals(intent));
                if (existing != null)
                {
                    if (flags.HasFlag(PendingIntentFlags.UpdateCurrent))
                        existing.Intent = intent;
                    return existing;
                }
                var created = new PendingIntent(requestCode, intent, flags, broadcast);
                live.Add(created);
                return created;
            }
        }

        /// <summary>Starts the activity or delivers the broadcast to its receiver; a one-shot one works once.</summary>
        public void Send()
        {
            if (onSend != null)
            {
                onSend();
                return;
            }
            if (flags.HasFlag(PendingIntentFlags.OneShot))
                lock (live)
                    if (!live.Remove(this))
                        return;
            if (broadcast)
                ((BroadcastReceiver)Activator.CreateInstance(Intent.Component!)!).OnReceive(Application.Context, Intent);
            else
                AndroidDevice.Start(Intent);
        }
    }

    public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }

    /// <summary>A pending alarm: sending Operation early fires it now.</summary>
    public sealed class Alarm
    {
        internal Alarm(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Type = type;
            TriggerAtMillis = triggerAtMillis;
            Operation = operation;
        }

        public AlarmType Type { get; }
        public long TriggerAtMillis { get; }
        public PendingIntent Operation { get; }
        internal Timer? Timer { get; set; }
    }

    public sealed class AlarmManager : Java.Lang.Object
    {
        static readonly AlarmManager instance = new();
        readonly List<Alarm> pending = new();

        AlarmManager() { }

        public static AlarmManager? FromContext(Android.Content.Context context) => instance;

        public IReadOnlyList<Alarm> Pending { get { lock (pending) return pending.ToList(); } }

        /// <summary>Sends the operation at the trigger time (elapsed-realtime or wall clock), replacing an alarm already set for it.</summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            var now = type is AlarmType.Rtc or AlarmType.RtcWakeup ? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() : SystemClock.ElapsedRealtime();
            var alarm = new Alarm(type, triggerAtMillis, operation);
            lock (pending)
            {
                foreach (var old in pending.Where(a => a.Operation == operation).ToList())
                {
                    old.Timer?.Dispose();
                    pending.Remove(old);
                }
                pending.Add(alarm);
                // The timer fires at exactly the trigger time, whereas Android treats Set as
                // inexact from API 19 and may defer the alarm to batch it with others.
                alarm.Timer = new Timer(_ => Fire(alarm), null, System.Math.Max(0, triggerAtMillis - now), Timeout.Infinite);
            }
        }

        void Fire(Alarm alarm)
        {
            lock (pending)
                if (!pending.Remove(alarm))
                    return;
            alarm.Timer?.Dispose();
            alarm.Operation.Send();
        }
    }

    public class DatePickerDialog : Java.Lang.Object
    {
        /// <summary>
        /// All arguments are ignored and ShowEvent and DismissEvent are never raised, so the
        /// callback never runs; the platform dialog shows the given date and calls back when one is
        /// set.
        /// </summary>
        public DatePickerDialog(Android.Content.Context context, int themeResId, EventHandler<DateSetEventArgs>? callBack, int year, int monthOfYear, int dayOfMonth) { }

        public event EventHandler? ShowEvent;
        public event EventHandler? DismissEvent;

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }
            public DateTime Date { get; }
        }
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string InputMethodService = "input_method";

        protected Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual string PackageName => AndroidDevice.PackageName;
        public PackageManager PackageManager => PackageManager.Instance;
        public Resources Resources => Resources.Instance;

        /// <summary>
        /// Only the notification and input-method names give a service; any other, such as the
        /// alarm service, gives null here, where Android returns the system service.
        /// </summary>
        public virtual Java.Lang.Object? GetSystemService(string name) => name switch
        {
            NotificationService => Android.App.NotificationManager.FromContext(this),
            InputMethodService => Android.Views.InputMethods.InputMethodManager.Instance,
            _ => null,
        };

        public virtual void StartActivity(Intent intent) => AndroidDevice.Start(intent);

        /// <summary>
        /// Only permissions in GrantedPermissions count, whereas Android also reports install-time
        /// (normal) permissions declared in the manifest as granted.
        /// </summary>
        public Permission CheckSelfPermission(string permission) => AndroidDevice.GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;
    }

    [Flags]
    public enum ActivityFlags { ClearTop = 0x4000000, NewTask = 0x10000000, NoHistory = 0x40000000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraReferrer = "android.intent.extra.REFERRER";

        Bundle? extras;

        public Intent() { }
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(string action, Android.Net.Uri? uri = null)
        {
            Action = action;
            Data = uri;
        }

        public string? Action { get; set; }
        public Android.Net.Uri? Data { get; set; }
        public ActivityFlags Flags { get; private set; }
        public Bundle? Extras => extras;

        /// <summary>The explicit target class.</summary>
        internal Type? Component { get; }

        public Intent PutExtra(string name, string? value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable? value) => Put(name, value);
        public string? GetStringExtra(string name) => extras?.GetString(name);
        public bool HasExtra(string name) => extras?.ContainsKey(name) == true;

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        /// <summary>
        /// Compares only action, data and component; Android's FilterEquals also compares MIME
        /// type, package and categories, so intents that differ only in those are equal here.
        /// </summary>
        public bool FilterEquals(Intent other) => Action == other.Action && Data?.ToString() == other.Data?.ToString() && Component == other.Component;

        public override string ToString() => $"Intent {{ act={Action} dat={Data} cmp={Component?.Name} flg={Flags} {extras} }}";

        Intent Put(string name, object? value)
        {
            (extras ??= new Bundle()).Put(name, value);
            return this;
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Exported { get; set; }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum PackageInfoFlags { }

    public sealed class PackageInfo : Java.Lang.Object
    {
        internal PackageInfo(string? versionName) { VersionName = versionName; }
        public string? VersionName { get; }
    }

    public sealed class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new();

        /// <summary>The installed app's version is the version its assembly was built with.</summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var app = AndroidDevice.Components<Android.App.Application>().FirstOrDefault()?.Assembly;
            return packageName == AndroidDevice.PackageName && app != null
                ? new PackageInfo(app.GetName().Version?.ToString(3))
                : throw new NameNotFoundException(packageName);
        }

        public sealed class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}

namespace Android.Content.Res
{
    public sealed class ColorStateList : Java.Lang.Object
    {
        ColorStateList(int color) { DefaultColor = color; }
        public int DefaultColor { get; }
        public static ColorStateList ValueOf(Android.Graphics.Color color) => new(color);
    }

    public sealed class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new();
        /// <summary>
        /// A fixed density of 2.625 for every device and host, where Android reports the screen's
        /// own density.
        /// </summary>
        public DisplayMetrics DisplayMetrics { get; } = new() { Density = 2.625f };
    }
}

namespace Android.OS
{
    public interface IParcelable : IJavaObject { }

    public interface IBinder : IJavaObject { }

    public sealed class Bundle : Java.Lang.Object, IParcelable
    {
        readonly Dictionary<string, object?> map = new();

        public void PutDouble(string key, double value) => map[key] = value;
        public void PutBoolean(string key, bool value) => map[key] = value;
        public void PutInt(string key, int value) => map[key] = value;
        public void PutString(string key, string? value) => map[key] = value;
        public Bundle? GetBundle(string key) => map.GetValueOrDefault(key) as Bundle;

        public Java.Lang.Object? Get(string key) => map.GetValueOrDefault(key) switch
        {
            null => null,
            Java.Lang.Object value => value,
            var value => new JavaValue(value),
        };

        public ICollection<string> KeySet() => map.Keys;
        public override string ToString() => "Bundle[{" + string.Join(", ", map.Select(p => $"{p.Key}={Get(p.Key)}")) + "}]";

        internal void Put(string key, object? value) => map[key] = value;
        internal string? GetString(string key) => map.GetValueOrDefault(key) as string;
        internal bool ContainsKey(string key) => map.ContainsKey(key);
    }

    public enum BuildVersionCodes { M = 23, O = 26, Tiramisu = 33, UpsideDownCake = 34 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The device's API level; a host may set an older one.</summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.UpsideDownCake;
        }
    }

    public static class SystemClock
    {
        /// <summary>Milliseconds since boot.</summary>
        public static long ElapsedRealtime() => Environment.TickCount64;
    }
}

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new(uriString);

        public string? Scheme => text.IndexOf(':') is var colon and > 0 ? text.Substring(0, colon) : null;
        internal string? Host => Parsed?.Host;
        internal string? Path => Parsed?.AbsolutePath;
        internal string? GetQueryParameter(string key) => Parsed == null ? null : System.Web.HttpUtility.ParseQueryString(Parsed.Query)[key];
        public override string ToString() => text;

        System.Uri? Parsed => System.Uri.TryCreate(text, UriKind.Absolute, out var uri) ? uri : null;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public sealed class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) =>
            unit == ComplexUnitType.Px ? value : value * metrics.Density;
    }
}
