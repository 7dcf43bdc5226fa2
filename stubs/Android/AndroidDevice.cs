// Stand-in for the Android device itself, as a host program drives and reads it: the app's process, the activity
// stack, intent delivery (the manifest is the app's [Activity]/[IntentFilter]/[Application] attributes), runtime
// permissions, and the record of SDK calls (Firebase, Braze, Play, QuantumMetric).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;

namespace Android.Stubs
{
    /// <summary>One SDK call as the device saw it, e.g. <c>FirebaseAnalytics.LogEvent(screen_view, Bundle[{...}])</c>.</summary>
    public sealed record SdkCall(string Sdk, string Method, object?[] Args)
    {
        public override string ToString() =>
            $"{Sdk}.{Method}({string.Join(", ", Args.Select(a => a is Array items ? "[" + string.Join(", ", items.Cast<object?>()) + "]" : a?.ToString() ?? "null"))})";
    }

    public static class AndroidDevice
    {
        static readonly List<Activity> activities = new();
        static readonly List<Intent> externalIntents = new();
        static readonly List<SdkCall> calls = new();
        static string? packageName;

        /// <summary>The app's package name; by default its assembly name in lower case.</summary>
        public static string PackageName
        {
            get => packageName ??= AppAssembly.GetName().Name!.ToLowerInvariant();
            set => packageName = value;
        }

        /// <summary>The activity back stack, oldest first.</summary>
        public static IReadOnlyList<Activity> Activities { get { lock (activities) return activities.ToList(); } }

        public static Activity? CurrentActivity { get { lock (activities) return activities.LastOrDefault(); } }

        /// <summary>Intents that left the app (browser, custom tab, system settings, links nothing in the app handles).</summary>
        public static IReadOnlyList<Intent> ExternalIntents { get { lock (externalIntents) return externalIntents.ToList(); } }

        /// <summary>Every Firebase, Braze, Play and Java-binding call, in order.</summary>
        public static IReadOnlyList<SdkCall> Calls { get { lock (calls) return calls.ToList(); } }

        /// <summary>Runtime permissions the user has granted.</summary>
        public static ISet<string> GrantedPermissions { get; } = new HashSet<string>();

        /// <summary>The user's answer to a runtime permission prompt (true = Allow).</summary>
        public static Func<string, bool> PermissionAnswer { get; set; } = _ => true;

        /// <summary>The user taps the app icon: the process starts if it has not (the manifest's Application, then OnCreate), then the launcher activity starts.</summary>
        public static void Launch()
        {
            if (Application.Instance == null)
            {
                var type = Components<Application>().Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
                var application = (Application)Activator.CreateInstance(type, IntPtr.Zero, JniHandleOwnership.DoNotTransfer)!;
                application.OnCreate();
                // FCM registers the started app and hands it its token.
                Firebase.Messaging.FirebaseMessagingService.DeliverNewToken("fcm-" + Guid.NewGuid().ToString("N"));
            }
            var launcher = Components<Activity>().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Start(new Intent(Application.Context, launcher) { Action = Intent.ActionMain });
        }

        /// <summary>The app's process ends (swiped away): its Application and activities go, so the next Launch starts it afresh.</summary>
        public static void Exit()
        {
            lock (activities)
                activities.Clear();
            Application.Exit();
        }

        /// <summary>Delivers an intent as startActivity does: to its component, else to the app activity whose intent filter matches, else out of the app.</summary>
        public static void Start(Intent intent)
        {
            var type = intent.Component ?? Components<Activity>().FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Matches(intent)));
            if (type == null)
            {
                lock (externalIntents)
                    externalIntents.Add(intent);
                return;
            }
            var top = CurrentActivity;
            if (top?.GetType() == type && type.GetCustomAttribute<ActivityAttribute>()?.LaunchMode == LaunchMode.SingleTop)
            {
                top.PerformNewIntent(intent);
                return;
            }
            var activity = (Activity)Activator.CreateInstance(type)!;
            activity.Intent = intent;
            lock (activities)
                activities.Add(activity);
            activity.PerformCreate();
        }

        internal static void Finish(Activity activity)
        {
            lock (activities)
                activities.Remove(activity);
        }

        /// <summary>Raised for each call as it is recorded (a host can print it).</summary>
        public static event Action<SdkCall>? Recorded;

        internal static void Record(string sdk, string method, params object?[] args)
        {
            var call = new SdkCall(sdk, method, args);
            lock (calls)
                calls.Add(call);
            Recorded?.Invoke(call);
        }

        static Assembly AppAssembly => Components<Application>().FirstOrDefault()?.Assembly ?? Assembly.GetEntryAssembly()!;

        /// <summary>The manifest: concrete component types in the loaded assemblies built against this stand-in.</summary>
        internal static IEnumerable<Type> Components<T>() =>
            AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(AndroidDevice).Assembly.GetName().Name))
                .SelectMany(a =>
                {
                    try { return a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { return e.Types.OfType<Type>().ToArray(); }
                })
                .Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract);
    }
}
