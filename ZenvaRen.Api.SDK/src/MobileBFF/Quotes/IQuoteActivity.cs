/*
 * Defines the fields shared by every quote activity, so list and single-quote responses can be
 * handled by product-independent code through the generic constraints. It pairs raw values with
 * display strings and carries links for viewing, editing and refreshing prices.
 */
using System;

namespace ZenvaRen.Api.SDK.MobileBFF.Quotes
{
    public interface IQuoteActivity
    {
        string ActivityId { get; set; }

        int CoverType { get; set; }

        string CoverTypeDisplay { get; set; }

        string CustomerActivityGuid { get; set; }

        string FormattedQuoteDate { get; set; }

        string FormattedStartDate { get; set; }

        bool HasPrices { get; set; }

        bool HasThirdPartyNoPricesPartner { get; set; }

        bool IsAutoQuote { get; set; }

        bool IsExpired { get; set; }

        bool IsPending { get; set; }

        bool IsQuickQuote { get; set; }

        bool IsRecentlyExpired { get; set; }

        bool MarkedAsFraud { get; set; }

        Prices[] Prices { get; set; }

        int Product { get; set; }

        /// <summary>
        /// Raw date; FormattedQuoteDate is set separately, so nothing here keeps the two
        /// consistent.
        /// </summary>
        DateTime QuoteDate { get; set; }

        string QuoteText { get; set; }

        string RefreshExpiredPricesUrl { get; set; }

        int RequestingEntityId { get; set; }

        int SiteId { get; set; }

        DateTime StartDate { get; set; }

        int Status { get; set; }

        string ViewAllPricesUrl { get; set; }

        string ViewDetailsAndEditUrl { get; set; }
    }
}
