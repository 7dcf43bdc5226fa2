/*
 * Runs the car and home quick quotes as a user does, each test on a phone started by
 * InitializeAsync from a folder with onboarding done. The class keeps the latest screen text in a
 * field that Do both reads, to turn an element's text into its number, and replaces with the
 * command's result, so each Do acts on what the previous command showed. PastPolling answers the
 * polling page until it is gone and Prices reads the insurers' prices from a screen. Every command
 * and its screen are written to the test output.
 */
using System.Text.RegularExpressions;
using ZenvaRen.Host;
using Xunit;
using Xunit.Abstractions;
using static ZenvaRen.Tests.HostScreen;

namespace ZenvaRen.Tests;

/// <summary>
/// The quick quotes as a user takes them on the host's screen, onboarding marked as done the way
/// the app records it.
/// </summary>
[Collection("Container.Current")]
public class JobQuickQuoteTests(ITestOutputHelper output) : IAsyncLifetime
{
    /// <summary>
    /// The phone started for this test, disposed by DisposeAsync.
    /// </summary>
    private Phone phone;
    /// <summary>
    /// The last screen text seen; Do needs it current to find elements.
    /// </summary>
    private string screen;
    /// <summary>
    /// The data folder the phone runs from; tests read the app's preferences.json from it.
    /// </summary>
    private string data;

    /// <summary>
    /// xUnit makes a new instance for each test, so each one starts its own phone on a fresh
    /// onboarded folder.
    /// </summary>
    public async Task InitializeAsync()
    {
        data = Onboarded();
        phone = await Phone.StartAsync(data);
        screen = await phone.Screen.SettledAsync(untilApp: true);
    }

    public async Task DisposeAsync() => await phone.DisposeAsync();

    /// <summary>Runs a command on the first element whose line holds the text.</summary>
    private async Task<string> Do(string command, string element = null, string text = null)
    {
        // Element looks up the element's number on the current screen; with no element the command
        // has no number, as in "tab Quotes".
        var number = element == null ? "" : " " + Element(screen, element);
        screen = await phone.CommandAsync($"{command}{number} {text}");
        output.WriteLine($"> {command}{number} {text}\n{screen}");
        return screen;
    }

    /// <summary>Says "no" to each question the polling page asks until it has gone.</summary>
    private async Task<string> PastPolling()
    {
        // Each round either taps No or waits one second; the assertion ends the loop as a failure
        // on the twentieth round.
        for (var wait = 0; screen.Contains("== PollingPage"); wait++)
        {
            Assert.True(wait < 20, "still polling");
            await (Regex.IsMatch(screen, @"\[button\] No") ? Do("tap", "[button] No") : Do("wait", text: "1"));
        }
        return screen;
    }

    /// <summary>
    /// Takes the digits, dots and commas after the last pound sign on each insurer line; lines
    /// without an insurer tap are skipped.
    /// </summary>
    private static decimal[] Prices(string screen) =>
        Regex.Matches(screen, @"\[tap\] Insurer.*£([\d.,]+)").Select(m => decimal.Parse(m.Groups[1].Value)).ToArray();

    [Fact]
    public async Task A_car_quick_quote_runs_from_the_dashboard_to_its_top_three_and_is_kept_with_the_saved_quotes()
    {
        // A fresh folder has no saved quick quotes.
        Assert.Contains("No quick quotes saved yet", await Do("tab", text: "Quotes"));
        await Do("tab", text: "Dashboard");
        await Do("tap", "Quick quote");
        await Do("tap", "[tap] No");
        Assert.Contains("/car/quote", await Do("tap", "on our website"));
        await Do("tap", "Yes");
        await Do("type", "[entry", "alex@example");
        // An address with no domain ending is refused, and the user stays on the email step.
        Assert.Contains("Enter a valid email address", await Do("tap", "Continue"));
        await Do("type", "[entry", "alex@example.com");
        Assert.Contains("== CarQQRequestPage", await Do("tap", "Continue"));
        await Do("type", "[entry", "KT17 LMN");
        Assert.Contains("Does your insurance renew by itself?", await Do("tap", "Get quote"));
        Assert.Contains("Want a reminder before the MOT is due?", await Do("tap", "[button] Yes"));
        // The yes is recorded: the question is answered and notifications are on.
        var answered = File.ReadAllText(Path.Combine(data, "preferences.json"));
        Assert.Contains("\"HasAnsweredAutoRenewalQuestion\":\"True\"", answered);
        Assert.Contains("\"AllNotificationsAllowed\":\"True\"", answered);

        var result = await PastPolling();

        Assert.Contains("== CarQQResultPage", result);
        Assert.Contains("Registration: KT17LMN", result);
        var prices = Prices(result);
        Assert.Equal(3, prices.Length);
        // Ordering the prices and comparing checks they are already shown cheapest first.
        Assert.Equal(prices.Order(), prices);
        await Do("tap", "Close");
        var saved = await Do("tab", text: "Quotes");
        Assert.Contains("KT17LMN", saved);
        // The saved entry shows the cheapest price as it appears on screen, with no space before
        // the pound sign.
        Assert.Contains($"Annual prices from£{prices[0]}", saved);
        var reopened = await Do("tap", "View quote");
        Assert.Contains("== CarQQResultPage", reopened);
        // Reopening a saved quote must show the same three prices in the same order.
        Assert.Equal(prices, Prices(reopened));
    }

    [Fact]
    public async Task A_car_quick_quote_for_an_email_with_no_previous_quote_ends_on_the_error_page()
    {
        await Do("tap", "Quick quote");
        await Do("tap", "Yes");
        // This address has no earlier quote on the back end, so polling ends on the error page.
        await Do("type", "[entry", "nobody@example.com");
        await Do("tap", "Continue");
        await Do("type", "[entry", "KT17 LMN");
        await Do("tap", "Get quote");

        var error = await PastPolling();

        Assert.Contains("== GenericModalErrorPage", error);
        Assert.Contains("Something went wrong", error);
    }

    [Fact]
    public async Task A_home_quick_quote_asks_for_its_cover_then_shows_its_top_three_and_keeps_it()
    {
        await Do("tab", text: "Quotes");
        await Do("tap", "Home quick quote");
        await Do("tap", "Yes");
        await Do("type", "[entry", "alex@example.com");
        Assert.Contains("[tap] Buildings and contents cover", await Do("tap", "Continue"));
        // Get quote without a cover answer stays on the page and asks for one.
        Assert.Contains("Choose an answer", await Do("tap", "Get quote"));
        await Do("tap", "[tap] Contents cover");
        Assert.Contains("== PollingPage", await Do("tap", "Get quote"));

        var result = await PastPolling();

        Assert.Contains("== HomeQQResultPage", result);
        var prices = Prices(result);
        Assert.Equal(3, prices.Length);
        Assert.Equal(prices.Order(), prices);
        Assert.Contains($"Annual prices from£{prices[0]}", await Do("tap", "Close"));
        Assert.Equal(prices, Prices(await Do("tap", "View quote")));
    }
}
