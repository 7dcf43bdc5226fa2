using Android.Stubs;
using ZenvaRen.Host;
using Xunit;
using static ZenvaRen.Tests.HostScreen;

namespace ZenvaRen.Tests;

/// <summary>
/// The dashboard and the user's products, driven as the host drives the app from its start command.
/// </summary>
[Collection("Container.Current")]
public class JobProductsTests
{
    /// <summary>
    /// Starts the app on a data folder where onboarding was completed (AppConfig's IsFirstOpenComplete preference).
    /// </summary>
    private static async Task<Phone> Start(string folder)
    {
        // Notifications not allowed yet (other tests grant it on the same device), so the last question offers them.
        AndroidDevice.GrantedPermissions.Remove(Android.Manifest.Permission.PostNotifications);
        var phone = await Phone.StartAsync(folder);
        await phone.Screen.SettledAsync(untilApp: true);
        return phone;
    }

    private static async Task<string> Run(Phone phone, params string[] commands)
    {
        var screen = "";
        foreach (var command in commands)
        {
            screen = await phone.CommandAsync(command);
        }
        return screen;
    }

    [Fact]
    public async Task Dashboard_taps_go_where_they_say_and_products_are_added_viewed_edited_deleted_and_kept_after_a_restart()
    {
        var folder = Onboarded();
        await using (var phone = await Start(folder))
        {
            // The dashboard's cards and where their taps go (one app start: the host's stand-ins serve one app per process).
            var dashboard = await phone.Screen.SettledAsync();
            Assert.Contains("Welcome", dashboard);
            Assert.Contains("== CarQQPreExistingOrNewUserSelectionPage ==", await Run(phone, "tap 6"));
            Assert.Contains("== VehicleResearcherSearchPage ==", await Run(phone, "back", "tap 7"));
            Assert.Contains("[device] opened outside the app: Intent { act=android.intent.action.VIEW dat=https://comparesite.example/petrol-prices",
                await Run(phone, "back", "tap 8"));
            Assert.Contains("dat=https://comparesite.example/energy", await Run(phone, "tap 14"));

            // Dashboard: Add reminders, Car insurance and Travel insurance, Add reminders; a skeleton card opens the start screen.
            var skeletons = await Run(phone, "tap 4", "tap 6", "tap 16", "tap 29", "wait 3");
            Assert.Contains("[tap] Add details for your travel insurance", skeletons);
            Assert.Contains("== AddProductInformationPage ==", await Run(phone, $"tap {Element(skeletons, "your car insurance")}", "tap 14"));

            Assert.Contains("3. Enter a valid registration", await Run(phone, "tap 7"));
            Assert.Contains("3. Enter a valid registration", await Run(phone, "type 4 ZZ", "tap 8"));
            Assert.Contains("[date]", await Run(phone, "type 4 AB12CDE", "tap 7"));
            var reminders = await Run(phone, "pick 2 2027-01-10", "tap 6", "type 2 Motorwise", "tap 6", "type 2 PN123", "tap 6",
                "pick 2 2027-03-01", "tap 8", "wait 4");
            Assert.Contains("(10/01/2027)", reminders);

            // Travel: its expiry date is required, so Next stays on it until a date is picked.
            await Run(phone, $"tap {Element(reminders, "your travel insurance")}", "tap 8");
            Assert.Contains("1. [tap] Select a date", await Run(phone, "tap 6"));
            Assert.Contains("1. Insurer", await Run(phone, "pick 2 2027-02-01", "tap 6"));
            reminders = await Run(phone, "type 2 Away", "tap 6", "tap 6", "wait 4");
            Assert.Contains("(01/02/2027)", reminders);

            // View the car's details, edit its policy number, then delete it with confirmation.
            Assert.Contains("3. [tap] Insurer / Motorwise", await Run(phone, $"tap {Element(reminders, "[button] View details")}"));
            Assert.Contains("4. [tap] Policy number / PN999", await Run(phone, "tap 4", "type 2 PN999", "tap 5", "wait 1"));
            Assert.Contains("== DeleteProductConfirmationPage ==", await Run(phone, "tap 8"));
            Assert.DoesNotContain("AB12CDE", await Run(phone, "tap 2", "wait 2"));
        }

        await using (var phone = await Start(folder))
        {
            var reminders = await Run(phone, "tab Rem");
            Assert.Contains("(01/02/2027)", reminders);
            Assert.DoesNotContain("AB12CDE", reminders);
        }
        var stored = File.ReadAllText(Path.Combine(folder, "files", "policies.json"));
        Assert.Contains("\"Provider\":\"Away\"", stored);
        Assert.DoesNotContain("AB12CDE", stored);
    }

    [Fact]
    public async Task A_pet_policy_past_its_date_is_renewed_a_year_on_and_its_pets_are_edited()
    {
        var folder = Onboarded();
        var expired = DateTime.Today.AddDays(-3);
        File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "files")).FullName, "policies.json"),
            $$"""[{"Id":"p1","PolicyType":6,"ExpiryDate":"{{expired:yyyy-MM-dd}}T00:00:00","Provider":"Pawsure","PetNames":"Rex"}]""");
        await using var phone = await Start(folder);

        var screen = await Run(phone, "tab Rem");
        Assert.Contains("== ProductRenewalPage ==", screen = await Run(phone, $"tap {Element(screen, "View details")}"));
        Assert.Contains("Choose an answer", screen = await Run(phone, $"tap {Element(screen, "Continue")}"));
        screen = await Run(phone, $"tap {Element(screen, "Yes, my pet insurance")}");
        screen = await Run(phone, $"tap {Element(screen, "Continue")}", "tap 2");
        Assert.Contains($"Policy expiry date / {expired.AddYears(1):dd/MM/yyyy}", screen);

        // The pets' names are the pet form's first question.
        Assert.Contains("2 pets / Rex, Tom", await Run(phone, "tap 1", "type 2 Rex, Tom", "tap 5"));
        Assert.Contains("\"PetNames\":\"Rex, Tom\"", File.ReadAllText(Path.Combine(folder, "files", "policies.json")));
    }
}
