/*
 * Hosts the single launcher activity. At startup it sets up Firebase, crash tracking, Quantum
 * Metric and the Braze auth-failure subscriber, then sends the launch intent through OnNewIntent,
 * the same path later intents take. That method turns push-notification extras into a deferred
 * call on App.RootPage, which runs once SplashScreenPage.OnSplashScreenFinished emits;
 * notificationReceivedObservable holds the latest such subscription. Every intent is also checked
 * by Firebase Dynamic Links. When a link is found, an analytics event is logged and the campaign
 * medium and source are stored in IAppConfig. The static Instance exposes the most recently
 * created activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Content;
using Android.Gms.Extensions;
using ZenvaRen.Core.Notifications;
using ZenvaRen.Mobile.Platforms.Android.Models;
using ZenvaRen.Mobile.Platforms.Android.Extensions;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Analytics;
using Newtonsoft.Json;
using ZenvaRen.Core.Models;
using AppStartup = ZenvaRen.Core.Analytics.TrackingEvents.AppStartup;
using ZenvaRen.Mobile.Pages;
using ZenvaRen.Mobile.Analytics;
using Firebase;
using Firebase.DynamicLinks;
using System.Collections.Generic;
using Com.Braze.Events;
using Com.Braze;
using ZenvaRen.Core.Web;
using ZenvaRen.Mobile.Droid.Events;
using ZenvaRen.Core.Services;
using Com.Quantummetric.Instrument;
using Com.Quantummetric.Instrument.Internal;
using ZenvaRen.Mobile.Droid.Services;

namespace ZenvaRen.Mobile;

/// <summary>
/// With SingleTop, a relaunch while this activity is on top arrives through OnNewIntent instead of
/// creating a new instance. The first filter accepts verified https VIEW links only under the /app
/// path; the second accepts any path on its hosts.
/// </summary>
[Activity(
    Label = "QuoteCompare",
    Theme = "@style/Maui.SplashTheme",
    Icon = "@mipmap/ic_launcher",
    RoundIcon = "@mipmap/ic_launcher_round",
    MainLauncher = true,
    LaunchMode = LaunchMode.SingleTop,
    ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
    ScreenOrientation = ScreenOrientation.Portrait,
    Exported = true)]
[IntentFilter(new[] { "android.intent.action.VIEW" },
    Categories = new[] {
        "android.intent.category.DEFAULT",
        "android.intent.category.BROWSABLE",
    },
    DataScheme = "https",
    DataHosts = new[] {
        "www.quotecompare.example",
        "quotecompare.example"
    },
    DataPath = "/app",
    AutoVerify = true)]
[IntentFilter(new[] { "android.intent.action.VIEW" },
    Categories = new[] {
        "android.intent.category.DEFAULT",
        "android.intent.category.BROWSABLE",
    },
    DataScheme = "https",
    DataHosts = new[] {
        "links.quotecompare.example",
        "linksprod.quotecompare.example"
    },
    AutoVerify = true)]
public class MainActivity : MauiAppCompatActivity
{
    // Set in OnCreate before base.OnCreate, so it points at the latest created instance and stays
    // null until the first one.
    public static MainActivity Instance { get; private set; }

    private FirebaseApp firebaseApp;
    // Holds the subscription for a notification still waiting on the splash screen. It is disposed
    // when a new intent with extras arrives, so an earlier tap is dropped if the splash has not
    // finished yet.
    private IDisposable notificationReceivedObservable;

    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnumAttribute] Android.Content.PM.Permission[] grantResults)
    {
        // Forwards the result to MAUI first so that its Permissions API, awaiting this request
        // code, can complete.
        Microsoft.Maui.ApplicationModel.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
    }

    protected override void OnCreate(Bundle savedInstanceState)
    {
        // Initialized first, ahead of the dynamic-link lookup that OnNewIntent runs at the end of
        // this method.
        firebaseApp = FirebaseApp.InitializeApp(Microsoft.Maui.ApplicationModel.Platform.AppContext);
        // Sends unhandled exceptions from any thread of the app domain to analytics.
        AppDomain.CurrentDomain.UnhandledException += AnalyticsService.UnhandledExceptions;

        Instance = this;

        base.OnCreate(savedInstanceState);

        // The channel is created or renamed only when Google Play services report Success;
        // otherwise this step is skipped.
        if (IsPlayServiceAvailable())
        {
            CreateNotificationChannel();
        }

        var androidWebviewUserAgentFragment = "QuoteCompare App";
        // Session recording starts with the browser name set to the webview user-agent fragment
        // above.
        QuantumMetric.Initialize("YOUR_QUANTUM_METRIC_SUBSCRIPTION", ZenvaRen.Core.Config.ApiKeys.QuantumMetricSubscriptionUid, this)
                                    .WithBrowserName(androidWebviewUserAgentFragment)
                                    .Start();

        QuantumMetric.AddSessionCookieOnChangeListener(new QuantumMetricSessionCookieListener());

        // If Braze returns no instance, the null-conditional skips the authentication-failure
        // subscription.
        Braze.GetInstance(ApplicationContext)?
                .SubscribeToSdkAuthenticationFailures(Container.Current.Resolve<IBrazeAuthErrorEventSubscriber>());

        // The launch intent goes through the same handling as later intents delivered to this
        // single-top activity.
        if (Intent is not null)
        {
            OnNewIntent(Intent);
        }
    }

    protected override void OnNewIntent(Intent intent)
    {
        // Notification data can only come from extras; intents without extras go straight to the
        // dynamic-link check.
        if (intent.Extras is not null)
        {
            notificationReceivedObservable?.Dispose();

            // Two sources are tried in order: first TryGetNotificationData, then
            // TryGetNotificationDataFromNotificationIntent. An intent matching neither leaves no
            // subscription.
            if (intent.TryGetNotificationData(out var notificationData))
            {
                // Only QuoteMatch and the car finance quote carry a quote payload. If that content
                // is missing, nothing is subscribed and the tap is not delivered.
                if (notificationData.Type is NotificationType.QuoteMatch or NotificationType.MTACarFinanceQuote)
                {
                    if (intent.TryGetNotificationContent(out string carFinanceQuote))
                    {
                        // Malformed JSON makes JsonConvert throw here, before any subscription is
                        // made.
                        var quote = JsonConvert.DeserializeObject<CarFinanceQuote>(carFinanceQuote);

                        // The call waits until OnSplashScreenFinished emits. A
                        // NullReferenceException from App.RootPage or its handler is logged to
                        // analytics instead of propagating.
                        notificationReceivedObservable = SplashScreenPage
                            .OnSplashScreenFinished
                            .Subscribe((_) =>
                            {
                                try
                                {
                                    App.RootPage.NotificationReceived(notificationData, quote);
                                }
                                catch (NullReferenceException error)
                                {
                                    Container.Current.Resolve<IAnalyticsService>().TrackException(error);
                                }
                            });
                    }
                }
                else
                {
                    // All other notification types are delivered with a null quote.
                    notificationReceivedObservable = SplashScreenPage
                        .OnSplashScreenFinished
                        .Subscribe((_) =>
                        {
                            try
                            {
                                App.RootPage.NotificationReceived(notificationData, null);
                            }
                            catch (NullReferenceException error)
                            {
                                Container.Current.Resolve<IAnalyticsService>().TrackException(error);
                            }
                        });
                }
            }
            else if (intent.TryGetNotificationDataFromNotificationIntent(out var notificationIntentData))
            {
                // The same deferred delivery is used for data read from the notification intent
                // itself, again with no quote.
                notificationReceivedObservable = SplashScreenPage
                    .OnSplashScreenFinished
                    .Subscribe((_) =>
                    {
                        try
                        {
                            App.RootPage.NotificationReceived(notificationIntentData, null);
                        }
                        catch (NullReferenceException error)
                        {
                            Container.Current.Resolve<IAnalyticsService>().TrackException(error);
                        }
                    });
            }
        }

        // Runs for every intent, with or without extras. The continuation runs only when the
        // lookup completes without fault or cancellation, and it returns early when no link was
        // found.
        GetDynamicLinkAsync(intent).ContinueWith(task =>
        {
            if (task.Result is null)
            {
                return;
            }

            var properties = new Dictionary<string, object>
            {
                { AppStartup.EventProperties.DynamicLink, task.Result.Link.ToString()}
            };

            Container.Current.Resolve<IAnalyticsService>().TrackEvent(AppStartup.Events.OpenedByDynamicLink, properties);

            // Campaign data sits under scionData and then _cmp. For example, medium "email" and
            // source "newsletter" give UtmParameters with Medium "email" and Source "newsletter";
            // a missing key leaves that field null.
            var extensions = task.Result.Extensions.GetBundle("scionData");

            if (extensions is not null)
            {
                var campaignData = extensions.GetBundle("_cmp");

                if (campaignData is not null)
                {
                    var medium = campaignData.Get("medium");

                    var source = campaignData.Get("source");

                    var utm = new UtmParameters()
                    {
                        Medium = medium?.ToString(),
                        Source = source?.ToString()
                    };

                    // Replaces any UTM values stored by an earlier link.
                    Container.Current.Resolve<IAppConfig>().UtmParameters = utm;
                }
            }

        }, TaskContinuationOptions.OnlyOnRanToCompletion);

        base.OnNewIntent(intent);
    }

    async Task<PendingDynamicLinkData> GetDynamicLinkAsync(Intent intent)
    {
        // The Java result is cast, and anything that is not PendingDynamicLinkData, including no
        // link, becomes null.
        var result = await FirebaseDynamicLinks.Instance.GetDynamicLink(intent).AsAsync<Java.Lang.Object>();
        return result as PendingDynamicLinkData;
    }

    bool IsPlayServiceAvailable()
    {
        // Only ConnectionResult.Success counts as available; any other code, such as update
        // required, returns false.
        var resultCode = Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);

        var analyticsService = Container.Current.Resolve<IAnalyticsService>();

        return resultCode == Android.Gms.Common.ConnectionResult.Success;
    }

    void CreateNotificationChannel()
    {
        // Notification channels exist only from Android 8.0 (API 26); older versions skip this.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
        {
            var notificationManager = (NotificationManager)GetSystemService(NotificationService);
            // An existing channel keeps its settings and is re-registered only to update its name
            // when AndroidNotificationChannel.Name differs.
            var channel = notificationManager.GetNotificationChannel(AndroidNotificationChannel.Id);

            if (channel == null)
            {
                channel = new NotificationChannel(
                    AndroidNotificationChannel.Id,
                    AndroidNotificationChannel.Name,
                    NotificationImportance.High)
                {
                    Description = AndroidNotificationChannel.Description
                };

                notificationManager.CreateNotificationChannel(channel);
            }
            else if (!string.Equals(channel.Name, AndroidNotificationChannel.Name))
            {
                channel.Name = AndroidNotificationChannel.Name;
                notificationManager.CreateNotificationChannel(channel);
            }
        }
    }
}
