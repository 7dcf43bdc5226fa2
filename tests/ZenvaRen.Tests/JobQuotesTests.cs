/*
 * Tests the signed-in quotes tab. SignedIn starts the phone, opens the sign-in browser from the
 * Quotes tab, can type an email, signs in, waits for the signed-in quotes page and returns on the
 * Dashboard. The back end answers after the screen settles, so Until repeats half-second waits
 * until a condition holds on the screen, and Count counts literal text to check how many quotes
 * are listed.
 */
using System.Text.RegularExpressions;
using ZenvaRen.Host;
using Xunit;
using static ZenvaRen.Tests.HostScreen;

namespace ZenvaRen.Tests;

/// <summary>
/// The signed-in quotes tab, driven as the README's start command drives it.
/// </summary>
[Collection("Container.Current")]
public class JobQuotesTests
{
    /// <summary>
    /// Finds the element by its text on the given screen and taps it by number.
    /// </summary>
    private static async Task<string> Tap(Phone phone, string screen, string text) => await phone.CommandAsync($"tap {Element(screen, text)}");

    private static async Task<Phone> SignedIn(string folder, string email = null)
    {
        var phone = await Phone.StartAsync(folder);
        await phone.Screen.SettledAsync(untilApp: true);
        // Waits for the browser screen, since it can appear after the tap returns.
        var screen = await Until(phone, await Tap(phone, await phone.CommandAsync("tab Quotes"), "[button] Sign in"), s => s.Contains("== browser"));
        if (email != null)
        {
            // With no email typed, the sign-in goes ahead with whatever the browser page holds.
            await phone.CommandAsync($"type {Element(screen, "[entry username]")} {email}");
        }
        await Until(phone, await Tap(phone, screen, "[button] Sign in"), s => s.Contains("== QuotesHomePage =="));
        // Leaving on the Dashboard means a test's first "tab Quotes" opens the tab afresh.
        await phone.CommandAsync("tab Dashboard");
        return phone;
    }

    /// <summary>
    /// Regex.Escape makes the text literal, so characters such as brackets or a pound sign count as
    /// themselves.
    /// </summary>
    private static int Count(string screen, string text) => Regex.Matches(screen, Regex.Escape(text)).Count;

    /// <summary>The screen once it shows what the test waits for (the back end answers after the screen settles).</summary>
    private static async Task<string> Until(Phone phone, string screen, Func<string, bool> shown)
    {
        // At most 40 waits of half a second, about twenty seconds; the last screen comes back even
        // if the condition never held, and the test's assertions report it.
        for (var wait = 0; !shown(screen) && wait < 40; wait++)
        {
            screen = await phone.CommandAsync("wait 0.5");
        }
        return screen;
    }

    [Fact]
    public async Task The_quotes_tab_pages_refreshes_switches_product_and_opens_a_quote_on_the_web()
    {
        await using var phone = await SignedIn(Onboarded(OnboardedWithVersion));

        var screen = await Until(phone, await phone.CommandAsync("tab Quotes"), s => s.Contains("Registration:"));
        // The first page lists five quotes; Show more adds one and a pull to refresh goes back to
        // five.
        Assert.Equal(5, Count(screen, "Registration:"));
        Assert.Contains("Prices from £", screen);
        screen = await Until(phone, await Tap(phone, screen, "[tap] Show more"), s => Count(s, "Registration:") == 6);
        Assert.Equal(6, Count(screen, "Registration:"));
        screen = await Until(phone, await Tap(phone, screen, "[pull to refresh]"), s => Count(s, "Registration:") == 5);
        Assert.Equal(5, Count(screen, "Registration:"));

        // Switching to Travel lists quotes by start date instead of registration.
        screen = await Until(phone, await Tap(phone, screen, "[tap] Travel"), s => s.Contains("Worldwide"));
        Assert.Equal(5, Count(screen, "Start date:"));
        screen = await Until(phone, await Tap(phone, screen, "[tap] Show more"), s => Count(s, "Start date:") == 6);
        Assert.Equal(6, Count(screen, "Start date:"));
        screen = await Tap(phone, screen, "[button] View price");
        // View price opens the quote's prices page outside the app.
        Assert.Matches(@"\[device\] opened outside the app: .*/quotes/travel/[^ ]+/prices", screen);
    }

    [Fact]
    public async Task The_next_start_shows_the_cached_quotes_and_a_refused_sign_in_asks_for_it_again()
    {
        var folder = Onboarded(OnboardedWithVersion);
        await using (var first = await SignedIn(folder))
        {
            // The first start caches the car quotes in the folder.
            Assert.Contains("AB12CDE", await Until(first, await first.CommandAsync("tab Quotes"), s => s.Contains("AB12CDE")));
        }

        // With the server's saved tokens gone, the kept token is refused on the next start.
        File.Delete(Path.Combine(folder, "servers.json")); // the sign-in server forgets the last start's tokens
        await using var phone = await Phone.StartAsync(folder);
        await phone.Screen.SettledAsync(untilApp: true);
        var screen = await phone.CommandAsync("tab Quotes");
        Assert.Contains("AB12CDE", screen);
        // The cached car quotes come from this file, which is why they show without the server.
        Assert.True(File.Exists(Path.Combine(folder, "files", "carQuotes.json")));

        // Home is not cached: the stand-in server refuses the forgotten token.
        screen = await Until(phone, await Tap(phone, screen, "[tap] Home"), s => s.Contains("QuickQuotesHomePage"));
        Assert.Contains("== QuickQuotesHomePage ==", screen);
    }

    [Fact]
    public async Task A_product_without_quotes_shows_the_empty_state_message()
    {
        // This account has no van quotes, so the van product shows its empty state.
        await using var phone = await SignedIn(Onboarded(OnboardedWithVersion), "sam@example.com");

        var screen = await Tap(phone, await phone.CommandAsync("tab Quotes"), "[tap] Van");
        screen = await Until(phone, screen, s => s.Contains("quotes yet"));

        Assert.Contains("You have no van quotes yet.", screen);
        screen = await Tap(phone, screen, "[button] Get a quote");
        Assert.Contains("[device] opened outside the app: Intent { act=android.intent.action.VIEW dat=https://", screen);
    }
}
