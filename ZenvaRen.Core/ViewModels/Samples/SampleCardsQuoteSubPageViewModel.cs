/*
 * Builds three sample quote cards (pending, priced and expired) for one gallery component type. A
 * switch picks the policy type and a function that makes a new sample activity. Each card gets its
 * own activity, which Sample sets to the card's state and fills with dates, links and prices
 * before QuoteCardViewModelFactory wraps it.
 */
using System.Reactive.Subjects;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.Quotes.Factories;
using ZenvaRen.Core.ViewModels.Quotes.QuoteCardViewModels;

namespace ZenvaRen.Core.ViewModels.Samples;

/// <summary>
/// The quote cards of one kind of quote in each state (pending, priced, expired), made by the
/// app's quote card factory.
/// </summary>
public class SampleCardsQuoteSubPageViewModel : NavigationalBaseViewModel
{
    /// <summary>
    /// Its OnNext is passed as each card's URL callback.
    /// </summary>
    private readonly Subject<WebAboutItem> openUrl = new();

    public SampleCardsQuoteSubPageViewModel(ComponentType componentType)
    {
        // A function rather than one instance, because Sample changes the activity it is given;
        // one shared object would leave all three cards in the expired state. Unlisted types, such
        // as Cars, fall back to a car quote.
        var (policyType, quote) = componentType switch
        {
            ComponentType.Homes => (PolicyType.Home, (Func<IQuoteActivity>)(() => new HomeActivity { PropertyAddress = "1 High Street, Cardiff" })),
            ComponentType.Vans => (PolicyType.Van, () => new VanActivity { Make = "Ford", Model = "Transit", VehicleReg = "VN12CDE" }),
            ComponentType.Pets => (PolicyType.Pet, () => new PetActivity { QuoteText = "Rex" }),
            ComponentType.AnnualTravel => (PolicyType.Travel, () => new TravelActivity { CountryOrRegionCovered = "Europe", CoverTypeDisplay = TravelActivity.AnnualCoverTypeDisplay }),
            ComponentType.Motorbikes => (PolicyType.Motorbike, () => new MotorbikeActivity { Make = "Honda", Model = "CB500", VehicleReg = "MB12CDE" }),
            _ => (PolicyType.Car, (Func<IQuoteActivity>)(() => new MotorActivity { Make = "Ford", Model = "Fiesta", VehicleReg = "AB12CDE" }))
        };
        var factory = new QuoteCardViewModelFactory();
        QuoteType = componentType.ToString();
        // Keyed by the state label, with one card per state.
        QuoteCards = new Dictionary<string, QuoteCardViewModel>
        {
            { Strings.QuotePendingState, factory.Create(new QuoteCardViewModelParameters(Sample(quote(), isPending: true, isExpired: false), policyType, openUrl.OnNext)) },
            { Strings.QuotePricedState, factory.Create(new QuoteCardViewModelParameters(Sample(quote(), isPending: false, isExpired: false), policyType, openUrl.OnNext)) },
            { Strings.Expired, factory.Create(new QuoteCardViewModelParameters(Sample(quote(), isPending: false, isExpired: true), policyType, openUrl.OnNext)) }
        };
    }

    public string QuoteType { get; }

    public IEnumerable<KeyValuePair<string, QuoteCardViewModel>> QuoteCards { get; }

    private static IQuoteActivity Sample(IQuoteActivity quote, bool isPending, bool isExpired)
    {
        quote.IsPending = isPending;
        quote.IsExpired = isExpired;
        quote.HasPrices = !isPending;
        // Expired samples are dated 40 days back and the others now, in UTC.
        quote.QuoteDate = DateTime.UtcNow.AddDays(isExpired ? -40 : 0);
        quote.FormattedQuoteDate = quote.QuoteDate.ToString("dd/MM/yyyy");
        quote.FormattedStartDate = DateTime.Today.AddDays(14).ToString("dd/MM/yyyy");
        // All three links point to the same sample address.
        quote.ViewAllPricesUrl = quote.RefreshExpiredPricesUrl = quote.ViewDetailsAndEditUrl = "https://comparesite.example/quotes";
        // Pending quotes get no prices. The others get three providers numbered 1 to 3; for
        // example, 455.0 formats as £455.00 with N2.
        quote.Prices = isPending ? [] : new[] { 412.5, 455.0, 498.99 }
            .Select((premium, i) => new Prices { BrandName = $"{Strings.Provider} {i + 1}", Premium = premium, FormattedPremium = $"£{premium:N2}" })
            .ToArray();
        return quote;
    }
}
