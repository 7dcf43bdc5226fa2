using ZenvaRen.Api.SDK.QuickQuote;

namespace ZenvaRen.Core.Models.QuickQuote.CarQuickQuote
{
    /// <summary>
    /// The best car quick quotes of one request; stored keyed by InstanceId.
    /// </summary>
    public class TopThreeCarQuickQuotes
    {
        public string InstanceId { get; set; }

        public string ActivityId { get; set; }

        public string Registration { get; set; }

        public string VehicleMake { get; set; }

        public string VehicleModel { get; set; }

        public QuoteTypes QuoteType => QuoteTypes.Motor;

        /// <summary>
        /// UTC, as is ResponseReceivedTime.
        /// </summary>
        public DateTime RequestStartTime { get; set; }

        public DateTime? ResponseReceivedTime { get; set; }

        /// <summary>
        /// The cheapest quote, shown on its own above the others.
        /// </summary>
        public CheapestAnnualResult FirstIsolatedQuickQuote { get; set; }

        /// <summary>
        /// Up to three quotes, cheapest first.
        /// </summary>
        public CheapestAnnualResult[] QuickQuotes { get; set; }
    }
}

namespace ZenvaRen.Core.Models.QuickQuote.HomeQuickQuote
{
    /// <summary>
    /// The best home quick quotes of one request; stored keyed by InstanceId.
    /// </summary>
    public class TopThreeHomeQuickQuotes
    {
        public string InstanceId { get; set; }

        public string ActivityId { get; set; }

        public QuoteTypes QuoteType => QuoteTypes.Home;

        /// <summary>
        /// UTC, as is ResponseReceivedTime.
        /// </summary>
        public DateTime RequestStartTime { get; set; }

        public DateTime? ResponseReceivedTime { get; set; }

        /// <summary>
        /// The cheapest quote, shown on its own above the others.
        /// </summary>
        public CheapestAnnualHomeResult FirstIsolatedQuickQuote { get; set; }

        /// <summary>
        /// Up to three quotes, cheapest first.
        /// </summary>
        public CheapestAnnualHomeResult[] QuickQuotes { get; set; }
    }
}
