/*
 * Tests settings, the notification permission, the update page and the review prompt on a phone
 * started per test. Start writes a folder with the given preferences and starts the phone, filling
 * fields that Do then reads and updates as in the quick quote tests. Calls counts matching entries
 * in the static AndroidDevice call log, so tests compare counts taken before and after an action.
 * The device's grant and permission answer are static, so finally blocks put them back.
 */
using Android.Stubs;
using ZenvaRen.Host;
using Xunit;
using Xunit.Abstractions;
using static ZenvaRen.Tests.HostScreen;

namespace ZenvaRen.Tests;

/// <summary>
/// Settings, the notification permission, time to update and the rating prompt, typed on the host's screen.
/// </summary>
[Collection("Container.Current")]
public class JobSettingsTests(ITestOutputHelper output)
{
    /// <summary>
    /// The manifest name of the notification permission, as held in
    /// AndroidDevice.GrantedPermissions.
    /// </summary>
    private const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
    private Phone phone;
    private string screen;
    private string data;

    /// <summary>
    /// By default onboarding is done and nothing about notifications is set.
    /// </summary>
    private async Task Start(string preferences = """{"IsFirstOpenComplete":"True"}""")
    {
        data = Onboarded(preferences);
        phone = await Phone.StartAsync(data);
        screen = await phone.Screen.SettledAsync(untilApp: true);
    }

    /// <summary>Runs a command on the first element whose line holds the text.</summary>
    private async Task<string> Do(string command, string element = null, string text = null)
    {
        var number = element == null ? "" : " " + Element(screen, element);
        screen = await phone.CommandAsync($"{command}{number} {text}");
        output.WriteLine($"> {command}{number} {text}\n{screen}");
        return screen;
    }

    /// <summary>
    /// Read again on each access, so it shows what the app has written by then.
    /// </summary>
    private string Preferences => File.ReadAllText(Path.Combine(data, "preferences.json"));

    /// <summary>
    /// Counts by prefix; a prefix that stops before the closing parenthesis also matches calls with
    /// more arguments.
    /// </summary>
    private static int Calls(string call) => AndroidDevice.Calls.Count(c => c.ToString().StartsWith(call));

    /// <summary>The user turns the app's notifications on in the system settings and comes back.</summary>
    private async Task AllowInSystemSettings()
    {
        // The permission changes while the app sleeps, so resuming is when the app sees it.
        await Do("sleep");
        await Do("permission", text: "allow");
        await Do("resume");
    }

    [Fact]
    public async Task Settings_toggles_write_the_config_and_topics_open_the_links_and_every_sample_page()
    {
        await Start();
        // The phone is disposed when the test ends, after the finally block.
        await using var _ = phone;
        try
        {
            Assert.Matches(@"Version \d+\.\d+\.\d+", await Do("tab", text: "Settings"));
            Assert.Contains("Notifications are turned off for this app.", screen);
            // With notifications off, turning on offers asks first for the permission.
            Assert.Contains("Allow notifications?", await Do("tap", "Offers and news Off"));
            // Allow sends the user to the app's settings page on the device.
            Assert.Contains("APPLICATION_DETAILS_SETTINGS", await Do("tap", "[button] Allow"));
            await AllowInSystemSettings();
            // Waiting zero seconds returns the screen as it is after the resume.
            Assert.DoesNotContain("Notifications are turned off", await Do("wait", text: "0"));
            Assert.Contains("Offers and news On", screen);
            Assert.Contains("\"MarketingNotificationsAllowed\":\"True\"", Preferences);
            // Turning offers on subscribes the marketing topic and turning it off unsubscribes it.
            Assert.Contains("marketing", Firebase.Messaging.FirebaseMessaging.Instance.Topics);
            await Do("tap", "Offers and news On");
            Assert.DoesNotContain("marketing", Firebase.Messaging.FirebaseMessaging.Instance.Topics);
            Assert.Contains("/privacy-policy", await Do("tap", "Privacy policy"));

            await Do("tap", "Sample components");
            foreach (var sample in new[] { "Buttons", "Cards", "Dividers", "FormElements", "Headers", "Icons", "Selection", "Tabs", "QR" })
            {
                Assert.Contains($"== Sample{sample}Page ==", await Do("tap", $"[button] {sample}"));
                // Cards is the only sample with pages of its own, each opened and backed out of.
                if (sample == "Cards")
                    foreach (var card in new[] { "Dashboard", "My Products", "Rewards", "Quotes", "Quick Quote", "Onboarding" })
                    {
                        Assert.Matches(@"== SampleCards\w+Page ==", await Do("tap", $"[button] {card}"));
                        await Do("back");
                    }
                // Back returns to the sample list before the next sample.
                await Do("back");
            }
        }
        finally
        {
            // The grant was made on the shared device, so it is removed for later tests.
            AndroidDevice.GrantedPermissions.Remove(PostNotifications);
        }
    }

    [Fact]
    public async Task Notifications_denied_at_the_system_prompt_show_the_settings_card_and_reach_analytics_and_settings()
    {
        // Taken before the start, so later checks look for new calls beyond these counts.
        var (denied, allowed) = (Calls("FirebaseAnalytics.SetUserProperty(user_notifications_enabled, False"), Calls("FirebaseAnalytics.SetUserProperty(user_notifications_enabled, True"));
        // Empty preferences mean onboarding is not done, so the start shows it.
        await Start("{}");
        await using var _ = phone;
        try
        {
            // Sets the answer the device gives to the system prompt.
            await Do("permission", text: "deny");
            await Do("tap", "Sign in later");
            await Do("tap", "[button] Next");
            await Do("tap", "[button] Next");
            // The switch turns on even though the permission stays refused.
            Assert.Contains("[switch] on", await Do("toggle", "[switch] off"));
            Assert.DoesNotContain(PostNotifications, AndroidDevice.GrantedPermissions);
            await Do("tap", "[button] Next");
            await Do("tap", "Add reminders");
            await Do("tap", "Car insurance");
            await Do("tap", "Add reminders");
            // Six seconds lets the reminders be added before the tabs are checked.
            await Do("wait", text: "6");
            // The settings tab was built before onboarding turned reminders on.
            Assert.Contains("Reminders On", await Do("tab", text: "Settings"));
            await Do("tab", text: "Reminders");
            await Do("tap", "Add details for your car insurance");
            await Do("tap", "[button] Add details");
            await Do("type", "[entry", "KT17 LMN");
            // Steps through the add-details pages, tapping Next or waiting, up to twelve rounds
            // until the card asking for notifications appears.
            for (var step = 0; !screen.Contains("Turn on notifications"); step++)
            {
                Assert.True(step < 12, "no system settings card");
                await (screen.Contains("[button] Next") ? Do("tap", "[button] Next") : Do("wait", text: "1"));
            }
            Assert.Contains("We can only remind you if notifications are on.", screen);
            Assert.Contains("APPLICATION_DETAILS_SETTINGS", await Do("tap", "Turn on notifications"));
            // Reaching the card has sent at least one more notifications-off report.
            Assert.True(Calls("FirebaseAnalytics.SetUserProperty(user_notifications_enabled, False") > denied);

            await AllowInSystemSettings();

            Assert.True(Calls("FirebaseAnalytics.SetUserProperty(user_notifications_enabled, True") > allowed);
            Assert.Contains("reminders", Firebase.Messaging.FirebaseMessaging.Instance.Topics);
        }
        finally
        {
            // Puts back a device that grants every request and holds no grant.
            AndroidDevice.PermissionAnswer = _ => true;
            AndroidDevice.GrantedPermissions.Remove(PostNotifications);
        }
    }

    [Fact]
    public async Task When_the_remote_config_asks_for_an_update_the_app_starts_on_the_time_to_update_page()
    {
        // Set before the start, since the app reads the remote config as it starts; cleared in
        // finally so other tests start normally.
        Environment.SetEnvironmentVariable("ZENVAREN_REMOTE_CONFIG", "update_app_entire_app=true");
        try
        {
            await Start();
            await using var _ = phone;
            Assert.Contains("== TimeToUpdateErrorPage ==", screen);
            Assert.Contains("play.google.com/store/apps", await Do("tap", "Update the app"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("ZENVAREN_REMOTE_CONFIG", null);
        }
    }

    [Fact]
    public async Task Saving_a_researched_vehicle_brings_the_play_review_once_in_thirty_days()
    {
        // The review count before the start; only changes from this value are checked.
        var launched = Calls("ReviewManager.LaunchReviewFlow");
        await Start();
        await using var _ = phone;
        await Do("tap", "Vehicle check");
        await Do("type", "[entry", "KT17 LMN");
        await Do("tap", "[button] Search");
        for (var wait = 0; !screen.Contains("Save to my reminders"); wait++)
        {
            Assert.True(wait < 10, "no vehicle");
            await Do("wait", text: "1");
        }
        await Do("tap", "Save to my reminders");
        // Saving alone does not ask for a review.
        Assert.Equal(launched, Calls("ReviewManager.LaunchReviewFlow"));

        Assert.Contains("== VehicleResearcherSearchPage ==", await Do("tap", "[button] Close"));
        // Closing after the save asks once.
        Assert.Equal(launched + 1, Calls("ReviewManager.LaunchReviewFlow"));
        await Do("back");
        Assert.Contains("== VehicleResearcherSearchPage ==", await Do("tap", "Vehicle check"));
        // A second search does not ask again.
        Assert.Equal(launched + 1, Calls("ReviewManager.LaunchReviewFlow"));
    }
}
