/*
 * Drives the indicative price flow on the running app through the Phone's text commands and checks
 * the screen dump each command returns. Start launches on an onboarded data folder. Open pushes
 * the request page modally on the app's loop. Ask then fills the form by looking up element
 * numbers in the latest dump. Each command and the screen it returns are written to the test
 * output.
 */
using Android.Stubs;
using Firebase.RemoteConfig;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ZenvaRen.Core.Services.FeatureProvider;
using ZenvaRen.Host;
using ZenvaRen.Mobile.Pages.IndicativePrice;
using ZenvaRen.Mobile.UIComponents.Cards;
using Xunit;
using Xunit.Abstractions;
using static ZenvaRen.Tests.HostScreen;

namespace ZenvaRen.Tests;

/// <summary>
/// The indicative price tool on the running app. Nothing in the app opens it, so each test opens
/// IndicativePriceRequestPage as a modal on the app's window, then uses the phone's commands.
/// </summary>
[Collection("Container.Current")]
public class JobIndicativePriceTests(ITestOutputHelper output)
{
    private Phone phone;
    /// <summary>
    /// The latest screen dump; Number reads element numbers from it, so it must be refreshed after
    /// every command.
    /// </summary>
    private string screen;

    private async Task Start()
    {
        phone = await Phone.StartAsync(Onboarded());
        await phone.Screen.SettledAsync(untilApp: true);
    }

    private async Task Open()
    {
        await phone.Loop.RunAsync(() => Application.Current!.Windows[0].Page!.Navigation
            .PushModalAsync(new NavigationPage(new IndicativePriceRequestPage(parentPage: null))));
        // A zero wait only refreshes the screen dump after the push.
        await Do("wait 0");
    }

    private async Task Do(string line)
    {
        screen = await phone.CommandAsync(line);
        output.WriteLine($"> {line}\n{screen}");
    }

    /// <summary>The number of the first element with this text (after the line with after).</summary>
    private string Number(string text, string after = null)
    {
        var lines = screen.Split('\n');
        // Skips to the first line containing after (FindIndex's -1 makes Skip start at the top
        // when after is absent), then takes the first line containing text. For "  4. [entry] ..."
        // it trims and keeps what precedes the first '.', giving "4".
        return lines.Skip(after == null ? 0 : Array.FindIndex(lines, l => l.Contains(after))).First(l => l.Contains(text)).Trim().Split('.')[0];
    }

    private async Task Ask(string age)
    {
        await Do($"type {Number("[entry", "registration")} ab12 cde");
        await Do($"type {Number("[entry", "How old")} {age}");
        await Do($"type {Number("[entry", "postcode")} ls1 4ap");
        await Do($"pick {Number("[picker", "no claims")} 5 years");
        await Do($"tap {Number("[tap] Yes")}");
        await Do($"pick {Number("[picker Annual")} 8,000");
        await Do($"tap {Number("[button] Get an")}");
        // Gives the price request time to answer before the result is read.
        await Do("wait 4");
    }

    [Fact]
    public async Task The_price_range_and_confidence_show_and_the_car_finance_quote_arrives_for_CarFinanceResultPage()
    {
        await Start();
        await using var _ = phone;
        // Granted before the flow so the finance-quote notification can be posted and read with
        // the notifications command.
        AndroidDevice.GrantedPermissions.Add(Android.Manifest.Permission.PostNotifications);
        await Open();

        await Ask("40");

        Assert.Contains("== IndicativePriceResultPage ==", screen);
        Assert.Contains("Between £331and £467", screen);
        // The gauge's needle is taken to be its image with the largest rotation, read on the app's
        // loop.
        var needle = await phone.Loop.RunAsync(() => ((NavigationPage)Application.Current!.Windows[0].Page!.Navigation.ModalStack[0]).CurrentPage
            .GetVisualTreeDescendants().OfType<Guage>().Single().GetVisualTreeDescendants().OfType<Image>().Max(i => i.Rotation));
        Assert.Equal(158, needle);
        await Do($"tap {Number("[button] Need a finance quote?")}");
        Assert.Contains("== IndicativePriceGetCarFinanceQuotePage ==", screen);
        await Do($"tap {Number("Yes please")}");
        await Do("wait 1");
        await Do("notifications");
        Assert.Contains("Your finance quote for AB12CDE is ready.", screen);
        await Do($"tapnotification {Number("Your finance quote for AB12CDE is ready.")}");

        Assert.Contains("== CarFinanceResultPage ==", screen);
        Assert.Contains("Monthly payments£58.54", screen);
        Assert.Contains("Total amount repayable£2809.92", screen);
    }

    [Fact]
    public async Task With_car_finance_off_in_the_remote_config_the_result_offers_no_finance_quote()
    {
        await Start();
        await using var _ = phone;
        var remoteConfig = FirebaseRemoteConfig.GetInstance(null);
        try
        {
            // Sets the car finance default to false, then sleeps and resumes the app before
            // opening the page; the finally block restores true for the other tests on the same
            // device.
            remoteConfig.SetDefaultsAsync(new Dictionary<string, Java.Lang.Object> { [RemoteConfigurationDefaultValues.CarFinanceEnabled] = false });
            await Do("sleep");
            await Do("resume");
            await Open();

            await Ask("40");

            Assert.Contains("== IndicativePriceResultPage ==", screen);
            Assert.DoesNotContain("Need a finance quote?", screen);
        }
        finally
        {
            remoteConfig.SetDefaultsAsync(new Dictionary<string, Java.Lang.Object> { [RemoteConfigurationDefaultValues.CarFinanceEnabled] = true });
        }
    }

    [Fact]
    public async Task A_driver_the_service_cannot_price_gets_the_indicative_price_error_page()
    {
        await Start();
        await using var _ = phone;
        await Open();

        // A 20-year-old driver is expected to get the error page instead of a price.
        await Ask("20");

        Assert.Contains("== GenericModalErrorPage ==", screen);
    }
}
