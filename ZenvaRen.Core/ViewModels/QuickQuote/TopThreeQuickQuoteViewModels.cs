/*
 * Builds the view models shown after a car or home quick quote from the saved result models. Each
 * keeps at most the three cheapest quotes by annual premium through TopThree.Of. The factories
 * only wrap the constructors, so the view models can be built through IFactory.
 */
using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.Models.QuickQuote.HomeQuickQuote;

namespace ZenvaRen.Core.ViewModels.QuickQuote.CarQuickQuote
{
    /// <summary>
    /// The result of a car quick quote: the vehicle and its three best prices.
    /// </summary>
    public class TopThreeCarQQViewModel : BaseViewModel
    {
        public TopThreeCarQQViewModel(TopThreeCarQuickQuotes quotes)
        {
            Registration = quotes.Registration;
            // Interpolating a null part gives an empty string, and Trim drops the leftover space:
            // make "Ford" with no model gives "Ford".
            VehicleDescription = $"{quotes.VehicleMake} {quotes.VehicleModel}".Trim();
            Quotes = TopThree.Of(quotes.QuickQuotes, quote => quote.AnnualPremium);
        }

        public string Registration { get; }

        public string VehicleDescription { get; }

        /// <summary>
        /// Cheapest first.
        /// </summary>
        public IList<CheapestAnnualResult> Quotes { get; }
    }
}

namespace ZenvaRen.Core.ViewModels.QuickQuote.CarQuickQuote.Factories
{
    public class TopThreeCarQQViewModelFactory : IFactory<TopThreeCarQQViewModel, TopThreeCarQuickQuotes>
    {
        public TopThreeCarQQViewModel Create(TopThreeCarQuickQuotes param) => new(param);
    }
}

namespace ZenvaRen.Core.ViewModels.QuickQuote.HomeQuickQuote
{
    /// <summary>
    /// The result of a home quick quote: its three best prices.
    /// </summary>
    public class TopThreeHomeQQViewModel : BaseViewModel
    {
        public TopThreeHomeQQViewModel(TopThreeHomeQuickQuotes quotes)
        {
            Quotes = TopThree.Of(quotes.QuickQuotes, quote => quote.AnnualPremium);
        }

        /// <summary>
        /// Cheapest first.
        /// </summary>
        public IList<CheapestAnnualHomeResult> Quotes { get; }
    }

    public class TopThreeHomeQuickQuotesViewModelFactory : IFactory<TopThreeHomeQQViewModel, TopThreeHomeQuickQuotes>
    {
        public TopThreeHomeQQViewModel Create(TopThreeHomeQuickQuotes param) => new(param);
    }
}

namespace ZenvaRen.Core.ViewModels.QuickQuote
{
    internal static class TopThree
    {
        /// <summary>
        /// A null list counts as empty, and fewer than three quotes are all returned. OrderBy is
        /// stable, so equal prices keep their input order. Premiums 500, 300, 400 and 350 give 300,
        /// 350, 400.
        /// </summary>
        public static IList<T> Of<T>(IEnumerable<T> quotes, Func<T, double> price)
            => (quotes ?? Enumerable.Empty<T>()).OrderBy(price).Take(3).ToList();
    }
}
