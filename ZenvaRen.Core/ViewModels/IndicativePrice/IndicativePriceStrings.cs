namespace ZenvaRen.Core;

/// <summary>
/// The texts of the indicative price view models.
/// </summary>
public static partial class Strings
{
    public const string GetFinanceQuoteFor = "Get a finance quote for {0}?";
    public const string GetMyFinanceQuote = "Get my finance quote";
    public const string FinanceQuoteMonthly = "£{0:N2} a month over {1} months, with a £{2:N0} deposit at {3}% APR";
    public const string FinanceQuoteFailed = "We couldn't get a finance quote for this car.";
    public const string EnterYourAge = "Enter an age from 17 to 99";
    public const string EnterAValidPostcode = "Enter a valid postcode";
    public const string ChooseYourNoClaimsBonus = "Choose your no claims bonus";
    public const string ChooseYourMileage = "Choose your annual mileage";
    public const string YearsFormat = "{0} years";
    public const string MilesFormat = "{0:N0} miles";
}
