/*
 * Drives push messages, links into the app and analytics on a running phone by text commands, then
 * checks the screen text and the calls recorded in AndroidDevice.Calls. Start makes or reuses a
 * data folder, sets whether the device holds the notification permission, starts the phone and
 * waits until the app has settled. AndroidDevice.Calls and its granted permissions are static and
 * shared, so each test counts the calls before an action and uses CallsSince to see only what came
 * after it. TapNotification reads the shade listing and taps an entry by the number the listing
 * gives it.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Android.Stubs;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Services;
using ZenvaRen.Host;
using Xunit;
using static ZenvaRen.Tests.HostScreen;

namespace ZenvaRen.Tests;

/// <summary>
/// Push messages, links into the app and analytics on the running app, driven as the README's start command
/// drives them. The car-finance notification's tap is JobIndicativePriceTests'.
/// </summary>
[Collection("Container.Current")]
public class JobPushLinksTests
{
    /// <summary>Onboarding done with reminders turned on.</summary>
    private const string NotificationsOn = """{"IsFirstOpenComplete":"True","AllNotificationsAllowed":"True"}""";

    /// <summary>
    /// The folder defaults to one with onboarding done and reminders on; passing a folder lets a
    /// test start twice on the same saved state.
    /// </summary>
    private static async Task<Phone> Start(bool notificationsAllowed, string folder = null)
    {
        folder ??= Onboarded(NotificationsOn);
        // The grant is set on the static AndroidDevice before the phone starts, so the app sees it
        // from its first check and it carries into later starts until changed; the result of Add
        // or Remove is discarded.
        _ = notificationsAllowed ? AndroidDevice.GrantedPermissions.Add(Android.Manifest.Permission.PostNotifications)
            : AndroidDevice.GrantedPermissions.Remove(Android.Manifest.Permission.PostNotifications);
        var phone = await Phone.StartAsync(folder);
        await phone.Screen.SettledAsync(untilApp: true);
        return phone;
    }

    /// <summary>Taps the newest notification with this title.</summary>
    private static async Task<string> TapNotification(Phone phone, string title) =>
        await phone.CommandAsync("tapnotification " + Regex.Matches(await phone.CommandAsync("notifications"), $@"(\d+)\. \[notification\] {title}:").Last().Groups[1].Value);

    /// <summary>
    /// Returns the recorded calls past the first count as strings; with a count of 10 and 14 calls
    /// logged, it returns the last 4.
    /// </summary>
    private static List<string> CallsSince(int count) => AndroidDevice.Calls.Skip(count).Select(c => c.ToString()).ToList();

    [Fact]
    public async Task A_new_token_reaches_Braze_and_the_topics_and_a_data_message_is_posted_and_its_tap_opens_its_destination()
    {
        // Both starts share this folder, so what the first start stores is there for the second.
        var folder = Onboarded(NotificationsOn);
        await using (var first = await Start(notificationsAllowed: false, folder))
        {
            // Grants the permission from inside the running app, so the app itself records the
            // grant in the folder.
            await first.CommandAsync("permission allow");
        }
        // The second start begins with no grant in memory, as a new process does: the phone kept it in its folder.
        var calls = AndroidDevice.Calls.Count;
        await using var phone = await Start(notificationsAllowed: false, folder);

        var started = CallsSince(calls);
        // The index of the token registration marks where the later search begins.
        var token = started.FindIndex(c => c.StartsWith("Braze.RegisteredPushToken(fcm-"));
        Assert.True(token >= 0);
        // Searching only from the registration onward checks that the topic subscription comes
        // after it.
        Assert.Contains("FirebaseMessaging.SubscribeToTopic(reminders)", started.Skip(token));

        await phone.CommandAsync("push type=19 title=Rewards message=Ready destination=Rewards");
        // A push with no message must not reach the shade.
        await phone.CommandAsync("push type=19 title=Untitled");
        // An image that can't be fetched leaves the notification without its picture.
        await phone.CommandAsync($"push type=19 title=Picture message=Ready image={Environment.GetEnvironmentVariable("ZENVAREN_ENDPOINT_BASE")}/missing.png");
        var shade = await phone.CommandAsync("notifications");
        Assert.Contains("[notification] Rewards: Ready", shade);
        Assert.Contains("[notification] Picture: Ready", shade);
        Assert.DoesNotContain("Untitled", shade);
        Assert.Contains("== RewardsPage ==", await TapNotification(phone, "Rewards"));
    }

    [Fact]
    public async Task A_Braze_push_link_goes_where_the_scheme_service_says_and_an_app_link_records_its_campaign()
    {
        await using var phone = await Start(notificationsAllowed: true);
        var calls = AndroidDevice.Calls.Count;

        // A push carrying _ab=true goes to Braze with its uri, and the recorded call shows which
        // uri it got.
        await phone.CommandAsync("push _ab=true t=Quote a=Compare uri=com.weldaren://quickquote");
        Assert.Contains("Braze.HandleBrazeRemoteMessage(com.weldaren://quickquote)", CallsSince(calls));
        Assert.Contains("== QuickQuoteSelectionPage ==", await TapNotification(phone, "Quote"));
        // Back leaves the quote page so the next tap starts from the tabs.
        await phone.CommandAsync("back");
        // Moving to Settings first means a tap that changes tab shows up as a different tab.
        await phone.CommandAsync("tab Settings");
        await phone.CommandAsync("push _ab=true t=Tools a=Compare uri=com.weldaren://toolvanandcar");
        // The toolvanandcar link switches the tabs to the Dashboard.
        Assert.Contains("tabs: [Dashboard]", await TapNotification(phone, "Tools"));
        await phone.CommandAsync("tab Settings");
        await phone.CommandAsync("push _ab=true t=Elsewhere a=Compare uri=com.weldaren://nowhere");
        // A link the app does not know leaves the user on the tab they were on.
        Assert.Contains("== SettingsPage ==", await TapNotification(phone, "Elsewhere"));

        // Counted again so the link check ignores the push calls above.
        calls = AndroidDevice.Calls.Count;
        await phone.CommandAsync("open https://links.quotecompare.example/?link=https://quotecompare.example/app&utm_source=news&utm_medium=email");
        // The link's own link parameter is what reaches the analytics event.
        Assert.Contains(CallsSince(calls), c => c.StartsWith("FirebaseAnalytics.LogEvent(opened_by_dynamic_link, Bundle[{dynamic_link=https://quotecompare.example/app"));
        // The UTM values are read from the shared container the app was started with, which is why
        // the class sits in the Container.Current collection.
        var utm = Container.Current.Resolve<IAppConfig>().UtmParameters;
        Assert.Equal(("news", "email"), (utm.Source, utm.Medium));
    }

    [Fact]
    public async Task A_page_view_reaches_Firebase_QuantumMetric_and_AppCenter_and_the_notification_permission_follows_the_device()
    {
        // AppCenter output is taken from System.Diagnostics.Trace, so a writer on a trace listener
        // collects it.
        var appCenter = new StringWriter();
        var listener = new TextWriterTraceListener(appCenter);
        // Trace.Listeners is global; the finally block removes this listener so later tests do not
        // write into it.
        Trace.Listeners.Add(listener);
        try
        {
            // Counted before the start so the start's own user property call is included.
            var calls = AndroidDevice.Calls.Count;
            await using var phone = await Start(notificationsAllowed: false);
            // With no grant on the device, the start reports notifications as off.
            Assert.Contains("FirebaseAnalytics.SetUserProperty(user_notifications_enabled, False)", CallsSince(calls));

            calls = AndroidDevice.Calls.Count;
            await phone.CommandAsync("tab Settings");
            // The extra second lets the page-view events arrive before the calls are read.
            await phone.CommandAsync("wait 1");
            var viewed = CallsSince(calls);
            Assert.Contains(viewed, c => c.StartsWith("FirebaseAnalytics.LogEvent(screen_view, Bundle[{") && c.Contains("screen_name=Settings"));
            Assert.Contains("QuantumMetric.sendEvent(146, Settings, null)", viewed);
            Assert.Contains("QuantumMetric.sendNewPageNamed(Settings)", viewed);
            Assert.Contains("AppCenter view: Settings", appCenter.ToString());

            // The grant changes on the device while the app runs; only the sleep and resume that
            // follow let the app notice it.
            AndroidDevice.GrantedPermissions.Add(Android.Manifest.Permission.PostNotifications);
            await phone.CommandAsync("sleep");
            await phone.CommandAsync("resume");
            // The calls count dates from before the Settings tab, so this covers the resume.
            Assert.Contains("FirebaseAnalytics.SetUserProperty(user_notifications_enabled, True)", CallsSince(calls));
            Assert.Contains("AppCenter notifications enabled: True", appCenter.ToString());
        }
        finally
        {
            Trace.Listeners.Remove(listener);
        }
    }
}
