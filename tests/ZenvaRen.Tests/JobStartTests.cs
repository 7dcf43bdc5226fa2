/*
 * Tests the first start through onboarding, then sign-in, sign-out and a sign-in cancelled in the
 * browser. Start starts a phone on a folder and returns it with its settled screen; SignIn goes
 * through the Rewards tab's sign-in and the browser. Tests that start twice use the same folder,
 * so the second start shows what the first one stored, such as the onboarding flag and the token
 * in secure-storage.json.
 */
using Android.Stubs;
using ZenvaRen.Host;
using Xunit;
using static ZenvaRen.Tests.HostScreen;

namespace ZenvaRen.Tests;

/// <summary>
/// First start through onboarding, sign-in, sign-out and a cancelled sign-in, driven as the README's
/// start command drives them.
/// </summary>
[Collection("Container.Current")]
public class JobStartTests
{
    /// <summary>Taps the first element whose line on the screen contains text.</summary>
    private static Task<string> Tap(Phone phone, string screen, string text)
        => phone.CommandAsync("tap " + Element(screen, text));

    /// <summary>
    /// Returns the screen so a test can check which page the start opened on.
    /// </summary>
    private static async Task<(Phone, string)> Start(string folder)
    {
        var phone = await Phone.StartAsync(folder);
        return (phone, await phone.Screen.SettledAsync(untilApp: true));
    }

    private static async Task<string> SignIn(Phone phone)
    {
        var screen = await Tap(phone, await phone.CommandAsync("tab Rewards"), "[button] Sign in");
        // The browser can appear after the tap returns, so two seconds are waited when it has not.
        screen = screen.Contains("== browser") ? screen : await phone.CommandAsync("wait 2");
        return await Tap(phone, screen, "[button] Sign in");
    }

    /// <summary>
    /// File.ReadAllText throws if the file does not exist, which is why the cancelled sign-in test
    /// checks for it first.
    /// </summary>
    private static string Token(string folder) => File.ReadAllText(Path.Combine(folder, "secure-storage.json"));

    [Fact]
    public async Task The_first_start_walks_onboarding_adds_a_product_and_lands_on_the_tabs_and_the_next_start_skips_it()
    {
        // An empty new folder has no preferences, so the start shows onboarding.
        var folder = Directory.CreateTempSubdirectory().FullName;
        var (phone, screen) = await Start(folder);
        await using (phone)
        {
            Assert.Contains("== LoginBasedPage ==", screen);
            screen = await Tap(phone, screen, "[button] Sign in later");
            Assert.Contains("[indicator] 1 of 4", screen);
            // Pages 2 to 4 each follow a Next, and the last one has no Next button.
            for (var i = 2; i <= 4; i++)
            {
                screen = await Tap(phone, screen, "[button] Next");
                Assert.Contains($"[indicator] {i} of 4", screen);
            }
            Assert.DoesNotContain("[button] Next", screen);
            screen = await Tap(phone, screen, "[button] Add reminders");
            screen = await Tap(phone, screen, "[item] Car insurance");
            await Tap(phone, screen, "[button] Add reminders");
            // Six seconds lets the reminder be added and the tabs come up.
            screen = await phone.CommandAsync("wait 6");
            Assert.Contains("== RemindersPage ==", screen);
            Assert.Contains("car insurance", screen);
            Assert.Contains("== DashboardPage ==", await phone.CommandAsync("tab Dashboard"));
            Assert.Contains("== QuickQuotesHomePage ==", await phone.CommandAsync("tab Quotes"));
            Assert.Contains("== RewardsPage ==", await phone.CommandAsync("tab Rewards"));
            Assert.Contains("== SettingsPage ==", await phone.CommandAsync("tab Settings"));
        }

        (phone, screen) = await Start(folder);
        await using (phone)
        {
            Assert.Contains("== DashboardPage ==", screen);
            Assert.DoesNotContain("Onboarding", screen);
        }
    }

    [Fact]
    public async Task Signing_in_shows_the_signed_in_tabs_and_keeps_the_token_so_the_next_start_is_signed_in()
    {
        var folder = Onboarded(OnboardedWithVersion);
        var (phone, _) = await Start(folder);
        await using (phone)
        {
            Assert.Contains("== RewardsListPage ==", await SignIn(phone));
            Assert.Contains("== QuotesHomePage ==", await phone.CommandAsync("tab Quotes"));
            Assert.Contains("alex@example.com", Token(folder));
        }

        // Counted before the second start so only its calls are checked.
        var calls = AndroidDevice.Calls.Count;
        (phone, _) = await Start(folder);
        await using (phone)
        {
            // A pull refreshes from the BFF, which takes the kept token; the start changed Braze's user with it.
            Assert.Contains("== QuotesHomePage ==", await Tap(phone, await phone.CommandAsync("tab Quotes"), "[pull to refresh]"));
            Assert.Contains("== RewardsListPage ==", await phone.CommandAsync("tab Rewards"));
            // Braze is told the user on start with the kept token.
            Assert.Contains(AndroidDevice.Calls.Skip(calls), c => c.ToString().StartsWith("Braze.ChangeUser(1001, ey"));
        }
    }

    [Fact]
    public async Task Signing_out_from_settings_drops_the_token_and_brings_back_the_signed_out_tabs()
    {
        var folder = Onboarded(OnboardedWithVersion);
        var (phone, _) = await Start(folder);
        await using var _ = phone;
        await SignIn(phone);

        // Sign out returns to the sign-in choice page.
        var screen = await Tap(phone, await phone.CommandAsync("tab Settings"), "[tap] Sign out");
        Assert.Contains("== LoginBasedPage ==", screen);
        screen = await Tap(phone, screen, "[button] Sign in later");
        Assert.Contains("[button] Sign in", screen);
        Assert.Contains("== QuickQuotesHomePage ==", await phone.CommandAsync("tab Quotes"));
        Assert.Contains("== RewardsPage ==", await phone.CommandAsync("tab Rewards"));
        // The email is gone from the stored token.
        Assert.DoesNotContain("alex@example.com", Token(folder));
    }

    [Fact]
    public async Task Backing_out_of_the_sign_in_browser_leaves_the_user_signed_out()
    {
        var folder = Onboarded(OnboardedWithVersion);
        var (phone, _) = await Start(folder);
        await using var _ = phone;
        var screen = await Tap(phone, await phone.CommandAsync("tab Rewards"), "[button] Sign in");
        screen = screen.Contains("== browser") ? screen : await phone.CommandAsync("wait 2");
        Assert.Contains("== browser", screen);

        screen = await phone.CommandAsync("back");

        Assert.Contains("== RewardsPage ==", screen);
        Assert.Contains("[button] Sign in", screen);
        // Passes when the file is missing or holds no token for this email.
        Assert.False(File.Exists(Path.Combine(folder, "secure-storage.json")) && Token(folder).Contains("alex@example.com"));
    }
}
