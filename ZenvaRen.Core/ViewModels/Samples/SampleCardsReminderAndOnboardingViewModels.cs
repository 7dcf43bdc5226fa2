/*
 * Sample view models for the reminder and onboarding card galleries. The reminder page makes four
 * policies of one type that differ only by expiry date and sends them to the reminder factory as
 * one list. On activation it activates each resulting reminder and adds it to the page's
 * disposables. The onboarding page builds one product card per kind of quote activity, all quoted
 * a week ago and starting in three weeks.
 */
using System.Reactive.Disposables;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.Onboarding.Factories;
using ZenvaRen.Core.ViewModels.Onboarding.OnboardingProductCardViewModels;

namespace ZenvaRen.Core.ViewModels.Samples;

/// <summary>
/// The reminder cards of one product in each state: to be added, overdue, due soon and due later,
/// made by the app's reminder factory.
/// </summary>
public class SampleDashboardReminderCardsPageViewModel : NavigationalBaseViewModel
{
    /// <summary>
    /// Resolves the reminder factory from the global container, for callers that pass only the
    /// policy type.
    /// </summary>
    public SampleDashboardReminderCardsPageViewModel(PolicyType policyType)
        : this(policyType, Container.Container.Current.Resolve<IFactory<List<DueDateReminderViewModel>, List<Policy>>>())
    {
    }

    public SampleDashboardReminderCardsPageViewModel(PolicyType policyType, IFactory<List<DueDateReminderViewModel>, List<Policy>> reminderFactory)
    {
        // The expiries are none, three days ago, in ten days and in ninety days; each Id is the
        // index, 0 to 3.
        ReminderViewModels = reminderFactory.Create(new DateTime?[] { null, DateTime.Today.AddDays(-3), DateTime.Today.AddDays(10), DateTime.Today.AddDays(90) }
            .Select((date, index) => new Policy
            {
                Id = index.ToString(),
                PolicyType = policyType,
                Registration = "AB12CDE",
                Provider = Strings.Provider,
                ExpiryDate = date
            }).ToList());
        // First throws if the factory returns an empty list.
        Title = ReminderViewModels.First().ReminderTitle;
    }

    public string Title { get; }

    public List<DueDateReminderViewModel> ReminderViewModels { get; }

    protected override void OnActivated(CompositeDisposable disposables)
    {
        // Activating each reminder here and adding it to the disposables ties its lifetime to this
        // activation of the page.
        ReminderViewModels.ForEach(reminder =>
        {
            reminder.Activate();
            disposables.Add(reminder);
        });
    }
}

/// <summary>
/// The onboarding product card for each kind of quote, made by the app's card factory.
/// </summary>
public class SampleCardsOnboardingPageViewModel : NavigationalBaseViewModel
{
    public SampleCardsOnboardingPageViewModel()
    {
        var factory = new OnboardingProductCardViewModelFactory();
        // Shared by all four cards, so they show the same quote age and start date.
        var quoteDate = DateTime.Today.AddDays(-7);
        var start = DateTime.Today.AddDays(21).ToString("dd/MM/yyyy");
        QuoteCards = new Dictionary<string, OnboardingProductCardViewModel>
        {
            { nameof(MotorActivity), factory.Create(new MotorActivity { Make = "Ford", Model = "Fiesta", VehicleReg = "AB12CDE", QuoteDate = quoteDate, FormattedStartDate = start }) },
            { nameof(HomeActivity), factory.Create(new HomeActivity { PropertyAddress = "1 High Street, Cardiff", Postcode = "CF10 1AA", QuoteDate = quoteDate, FormattedStartDate = start }) },
            { nameof(TravelActivity), factory.Create(new TravelActivity { CoverTypeDisplay = TravelActivity.AnnualCoverTypeDisplay, CountryOrRegionCovered = "Europe", QuoteDate = quoteDate, FormattedStartDate = start }) },
            { nameof(PetActivity), factory.Create(new PetActivity { Pets = [new Pet { Name = "Rex" }, new Pet { Name = "Milo" }], QuoteDate = quoteDate, FormattedStartDate = start }) }
        };
    }

    public IEnumerable<KeyValuePair<string, OnboardingProductCardViewModel>> QuoteCards { get; }
}
