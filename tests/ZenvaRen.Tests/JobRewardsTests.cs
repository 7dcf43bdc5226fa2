/*
 * Runs the rewards tab from the signed-out offer through sign-in, the claims list, a month's
 * calendar, activation and redemption, then checks a redeemed month and an unavailable one.
 * StartAsync starts a phone on an onboarded folder. Shown walks the app's page tree on the phone's
 * loop so the test can read the QR element's code and image directly.
 */
using System.Text.RegularExpressions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ZenvaRen.Host;
using ZenvaRen.Mobile.UIComponents.QR;
using Xunit;
using static ZenvaRen.Tests.HostScreen;

namespace ZenvaRen.Tests;

/// <summary>
/// The rewards tab driven as the README's start command drives it: keys typed on the host's screen.
/// </summary>
[Collection("Container.Current")]
public class JobRewardsTests
{
    [Fact]
    public async Task Signed_out_rewards_offer_sign_in_then_the_claims_list_calendar_activation_code_and_unavailable_month_follow()
    {
        await using var phone = await StartAsync();

        var signedOut = await phone.CommandAsync("tab Rew");
        Assert.Contains("Get a reward every month when you buy through us.", signedOut);
        var browser = await phone.CommandAsync($"tap {Element(signedOut, "[button] Sign in")}");
        // The browser screen may come only after the tap returns, so a two-second wait is taken
        // when it is not there yet.
        browser = browser.Contains("== browser") ? browser : await phone.CommandAsync("wait 2");
        var list = await phone.CommandAsync($"tap {Element(browser, "[button] Sign in")}");
        // Grouped by vehicle, the group with running rewards first.
        Assert.Matches(@"AB12CDE\n.*Weekly cinema tickets / Active.*\n.*Free hot drink / Active.*\n.*\n.*LM09UVW\n.*Dining discount / Expired", list);

        var calendar = await phone.CommandAsync($"tap {Element(list, "Weekly cinema tickets")}");
        // The element whose text is this month's name and year gives its number; the same number
        // is tapped again later and the one after it is tapped for the unavailable case.
        var thisMonth = int.Parse(Element(calendar, DateTime.Today.ToString("MMMM") + "\n" + DateTime.Today.Year));
        var activate = await phone.CommandAsync($"tap {thisMonth}");
        Assert.Contains("== ActivateRewardPage ==", activate);
        var redemption = await phone.CommandAsync($"tap {Element(activate, "Yes, activate it")}");
        // The code is read from the indented numbered line under "Reward code".
        var code = Regex.Match(redemption, @"Reward code\n +\d+\. (\w+)\n").Groups[1].Value;
        // Eight characters from A to Z and 2 to 9.
        Assert.Matches("^[A-Z2-9]{8}$", code);
        Assert.Matches(@"\d\dh \d\dm left to use", redemption);
        // The page tree is read on the phone's loop; Single throws unless the page holds exactly
        // one QRImage.
        var qr = await phone.Loop.RunAsync(() => Shown().GetVisualTreeDescendants().OfType<QRImage>().Single());
        Assert.Equal(code, qr.Code);
        Assert.NotNull(qr.Source);

        // The month is redeemed now: its page opens straight on the kept code.
        await phone.CommandAsync("back");
        Assert.Contains(code, await phone.CommandAsync($"tap {thisMonth}"));
        await phone.CommandAsync("back");
        var unavailable = await phone.CommandAsync($"tap {thisMonth + 1}");
        Assert.Contains("== RewardsRedemptionUnavailablePage ==", unavailable);
        Assert.Contains("This reward is not available right now", unavailable);
    }

    private static async Task<Phone> StartAsync()
    {
        var phone = await Phone.StartAsync(Onboarded());
        await phone.Screen.SettledAsync(untilApp: true);
        return phone;
    }

    /// <summary>
    /// Casts the root page to a NavigationPage holding a TabbedPage whose current tab is a
    /// NavigationPage, and returns that tab's top page; a different layout throws an
    /// InvalidCastException.
    /// </summary>
    private static Page Shown()
        => ((NavigationPage)((TabbedPage)((NavigationPage)Application.Current!.Windows[0].Page!).CurrentPage).CurrentPage).CurrentPage;
}
