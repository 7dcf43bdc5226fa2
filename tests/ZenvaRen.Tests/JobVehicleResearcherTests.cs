/*
 * Drives the app on the host through text commands and reads each resulting screen back as text,
 * to check the vehicle researcher end to end: registration validation, lookup errors, tax, MOT and
 * history details, the valuation link, saving and removing a reminder, and running costs by
 * mileage and period. Do sends a command, stores the returned screen in the shared screen field
 * and waits out any polling page. Total reads a figure from that same field, so it reflects only
 * the last command's screen. Once the phone is disposed, the test reads the preferences file the
 * app left in its data directory.
 */
using System.Text.RegularExpressions;
using ZenvaRen.Host;
using Xunit;
using Xunit.Abstractions;
using static ZenvaRen.Tests.HostScreen;

namespace ZenvaRen.Tests;

/// <summary>
/// The vehicle researcher from the dashboard's tools, as a user takes it on the host's screen.
/// </summary>
[Collection("Container.Current")]
public class JobVehicleResearcherTests(ITestOutputHelper output)
{
    private Phone phone;
    private string screen;

    /// <summary>Runs a command on the first element whose line holds the text, then waits out a polling page.</summary>
    private async Task<string> Do(string command, string element = null, string text = null)
    {
        // Element looks the element up on the current screen, so screen must hold the previous
        // command's result; without an element the command carries no number.
        var number = element == null ? "" : " " + Element(screen, element);
        screen = await phone.CommandAsync($"{command}{number} {text}");
        // Sends 'wait 1' while a polling page is showing, at most 20 times, then returns whatever
        // screen is up at that point.
        for (var wait = 0; screen.Contains("== PollingPage") && wait < 20; wait++)
        {
            screen = await phone.CommandAsync("wait 1");
        }
        output.WriteLine($"> {command}{number} {text}\n{screen}");
        return screen;
    }

    /// <summary>The total the running costs page shows.</summary>
    private string Total() => Regex.Match(screen, @"(Monthly|Annual) running costs\s+\d+\. (£[\d.]+)").Groups[2].Value;

    [Fact]
    public async Task A_registration_is_researched_its_costs_recalculated_for_a_new_mileage_and_saved_then_removed()
    {
        // Onboarded gives the app's data directory, which is where preferences.json is read from
        // after the run.
        var data = Onboarded();
        await using (phone = await Phone.StartAsync(data))
        {
            screen = await phone.Screen.SettledAsync(untilApp: true);
            await Do("tap", "Vehicle check");
            // Two letters fail validation on the page; the next registration reaches the lookup
            // and is answered with the error modal, which has to be closed before typing again.
            await Do("type", "[entry", "ZZ");
            Assert.Contains("Enter a valid registration", await Do("tap", "Search"));
            await Do("type", "[entry", "AB99 CDE");
            Assert.Contains("== GenericModalErrorPage", await Do("tap", "Search"));
            await Do("tap", "Close");
            // Typed in lower case with a space; the pages that follow show it as KL12MNP.
            await Do("type", "[entry", "kl12 mnp");

            Assert.Contains("== VehicleHistoryVehicleResearcherPage", await Do("tap", "Search"));
            Assert.Contains("Taxed", await Do("tap", "Tax details"));
            Assert.Contains("MOT valid", await Do("tap", "MOT details"));
            var history = await Do("tap", "Get the full MOT history");
            Assert.Contains("Brake pads wearing thin", history);
            Assert.Contains("Nearside front tyre tread depth below requirements", history);
            await Do("back");
            Assert.Contains("/car/valuation?reg=KL12MNP", await Do("tap", "Get a valuation"));
            await Do("tap", "Save to my reminders");
            // Tapping the saved button asks before removing: 'No, keep it' leaves the reminder
            // saved, and 'Yes, remove it' brings back the save button.
            Assert.Contains("Remove KL12MNP from your products?", await Do("tap", "Saved to my reminders"));
            await Do("tap", "No, keep it");
            await Do("tap", "Saved to my reminders");
            Assert.Contains("[tap] Save to my reminders", await Do("tap", "Yes, remove it"));

            // Costs start at 8,000 miles a year. Picking 12,000 must change the monthly total, and
            // switching the toggle off shows the annual total, which is kept to compare after
            // reopening.
            Assert.Contains("Based on 8,000 miles a year", await Do("tap", "Running costs /"));
            var monthly = Total();
            Assert.Contains("Based on 12,000 miles a year", await Do("pick", "[picker", "12,000"));
            Assert.NotEqual(monthly, Total());
            Assert.Contains("Annual running costs", await Do("toggle", "[switch] off"));
            var annual = Total();

            // The registration is offered among the recent ones and opens on the running costs for the mileage picked.
            Assert.Contains("[button] KL12MNP", await Do("tap", "Close"));
            Assert.Contains("Based on 12,000 miles a year", await Do("tap", "[button] KL12MNP"));
            Assert.Equal(annual, Total());
        }
        // Read after the await using block ends, so the app has been disposed before its saved
        // state is checked.
        var preferences = File.ReadAllText(Path.Combine(data, "preferences.json"));
        Assert.Contains("\"RunningCostsMileagePickerSelectedOption\":\"12000\"", preferences);
        Assert.Contains("\\u0022AnnualMileage\\u0022:12000", preferences);
    }
}
