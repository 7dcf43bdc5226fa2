/*
 * Turns one back-end quote activity into the card shown on a quotes tab. The parameter object
 * carries the activity, the tab's policy type and the callback that opens web pages. The factory
 * sorts prices from cheapest up and picks the all-prices link. It derives the labels and icon from
 * the pending, expired and price-count state. Type tests on vehicle, home and travel activities
 * choose the title, summary and overview rows. Every command only calls OpenUrl with a link item
 * and is null when its URL is missing.
 */
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.Quotes.QuoteCardViewModels;

namespace ZenvaRen.Core.ViewModels.Quotes.Factories;

/// <summary>
/// A quote of the mobile back end, the tab it shows on and where its web pages open.
/// </summary>
public class QuoteCardViewModelParameters
{
    public QuoteCardViewModelParameters(IQuoteActivity activity, PolicyType policyType, Action<WebAboutItem> openUrl)
    {
        Activity = activity;
        PolicyType = policyType;
        OpenUrl = openUrl;
    }

    public IQuoteActivity Activity { get; }

    public PolicyType PolicyType { get; }

    public Action<WebAboutItem> OpenUrl { get; }
}

/// <summary>
/// Builds a quote's card: its title from what was insured, its three best prices, and links to
/// all prices (or to refresh them once expired) and to the details.
/// </summary>
public class QuoteCardViewModelFactory : IFactory<QuoteCardViewModel, QuoteCardViewModelParameters>
{
    private const int PricesShown = 3;

    public QuoteCardViewModel Create(QuoteCardViewModelParameters param)
    {
        var activity = param.Activity;
        // Null prices count as none. Sorting puts the cheapest first for the "from" label, and the
        // count below uses every price, not just the three shown.
        var prices = (activity.Prices ?? Array.Empty<Prices>()).OrderBy(price => price.Premium).ToList();
        // Expired quotes link to the refresh page instead. ToItem returns null for an empty URL,
        // which leaves the primary and per-price commands null.
        var allPrices = activity.IsExpired
            ? QuoteLinks.ToItem(Strings.RefreshPrices, activity.RefreshExpiredPricesUrl)
            : QuoteLinks.ToItem(Strings.ViewAllPrices, activity.ViewAllPricesUrl);
        var details = QuoteLinks.ToItem(Strings.ViewAndEditDetails, activity.ViewDetailsAndEditUrl);
        // Expired wins over pending for the icon, while pending wins over the price count for the
        // secondary label. A live quote with 5 prices shows the 5-price label and lists the 3
        // cheapest. Each listed price opens the same all-prices link.
        return new QuoteCardViewModel
        {
            PolicyType = param.PolicyType,
            ProductTitle = Title(activity),
            FormattedQuoteDate = activity.FormattedQuoteDate,
            QuoteDate = activity.QuoteDate.ToUniversalTime(),
            IsPending = activity.IsPending,
            IsInitialState = activity.IsPending && !activity.HasPrices,
            IconImageVariant = activity.IsExpired ? IconImageVariant.Exclamation : activity.IsPending ? IconImageVariant.Clock : IconImageVariant.Circled,
            PrimaryLabel = prices.Count > 0 ? string.Format(Strings.PricesFrom, prices[0].FormattedPremium) : null,
            SecondaryLabel = activity.IsPending ? Strings.QuotePending
                : prices.Count > 0 ? string.Format(Strings.NumberOfPrices, prices.Count) : Strings.QuoteNoPrices,
            TertiaryLabel = activity.IsExpired ? Strings.QuoteExpired : null,
            PrimaryCommand = allPrices == null ? null : new NamedCommand(allPrices.Title, _ => param.OpenUrl(allPrices)),
            ViewAndEditDetailsCommand = details == null ? null : new NamedCommand(details.Title, _ => param.OpenUrl(details)),
            QuoteSummary = new List<QuoteSummaryModel> { new() { Title = Strings.QuoteDetails, Details = Summary(activity) } },
            QuoteOverviewDetails = activity is IVehicleQuoteActivity vehicle
                ? vehicle.GetOverviewDetails(Strings.Make, Strings.QuickQuoteResultPageQuoteOverviewSectionRegistration, Strings.QuoteStartDate)
                : new Dictionary<string, string> { { Strings.QuoteStartDate, activity.FormattedStartDate } },
            PricesTitle = Strings.YourTopPrices,
            Prices = prices.Take(PricesShown).Select(price => new PriceViewModel
            {
                PrimaryLabel = price.BrandName,
                SecondaryLabel = price.FormattedPremium,
                IsPending = activity.IsPending,
                PrimaryCommand = allPrices == null ? null : new NamedCommand(Strings.ViewPrice, _ => param.OpenUrl(allPrices))
            }).ToList()
        };
    }

    /// <summary>
    /// A vehicle with no make shows its registration. A home shows its address, or its postcode
    /// without one. A travel quote shows the area covered. Any other activity, or any of these
    /// values that is null, falls back to QuoteText.
    /// </summary>
    private static string Title(IQuoteActivity activity) => activity switch
    {
        IVehicleQuoteActivity vehicle => string.IsNullOrEmpty(vehicle.Make) ? vehicle.VehicleReg : $"{vehicle.Make} {vehicle.Model}",
        HomeActivity home => home.PropertyAddress ?? home.Postcode,
        TravelActivity travel => travel.CountryOrRegionCovered,
        _ => activity.QuoteText
    } ?? activity.QuoteText;

    /// <summary>
    /// Cover type is always present. Vehicles add annual mileage and homes add rebuild cost; other
    /// activity types get only the cover type row.
    /// </summary>
    private static IDictionary<string, string> Summary(IQuoteActivity activity)
    {
        var summary = new Dictionary<string, string> { { Strings.CoverType, activity.CoverTypeDisplay } };
        switch (activity)
        {
            case IVehicleQuoteActivity vehicle:
                summary[Strings.RCAnnualMileage] = vehicle.AnnualMileageDisplayWithMiles;
                break;
            case HomeActivity home:
                summary[Strings.RebuildCost] = home.FormattedRebuildCost;
                break;
        }
        return summary;
    }
}
