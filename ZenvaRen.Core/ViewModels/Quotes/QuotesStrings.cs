/*
 * Constant texts for the quotes screens, including the six tab titles that QuotesHomePageViewModel
 * passes to its tabs in car-to-motorbike order.
 */
namespace ZenvaRen.Core;

/// <summary>
/// The texts of the quotes view models.
/// </summary>
public static partial class Strings
{
    public const string ViewAllPrices = "View all prices";
    public const string RefreshPrices = "Refresh prices";
    public const string ViewAndEditDetails = "View and edit details";
    public const string ViewPrice = "View price";
    public const string YourTopPrices = "Your top prices";
    /// <summary>
    /// PricesFrom, NumberOfPrices and NoQuotesYet hold a {0} placeholder, so they need a
    /// string.Format argument before they are shown.
    /// </summary>
    public const string PricesFrom = "Prices from {0}";
    public const string NumberOfPrices = "{0} prices found";
    public const string QuoteExpired = "This quote has expired";
    public const string QuotePending = "We're still getting your prices";
    public const string QuoteNoPrices = "No prices were found for this quote";
    public const string QuoteStartDate = "Start date";
    public const string CoverType = "Cover";
    public const string QuoteDetails = "Your details";
    public const string RebuildCost = "Rebuild cost";
    public const string NoQuotesYet = "You have no {0} quotes yet.";
    public const string QuickQuoteTabTitle = "Get a quick quote";
    public const string QuickQuoteTabSubtitle = "New prices from the details of your last quote.";
    public const string CarTab = "Car";
    public const string HomeTab = "Home";
    public const string VanTab = "Van";
    public const string TravelTab = "Travel";
    public const string PetTab = "Pet";
    public const string MotorbikeTab = "Motorbike";
}
