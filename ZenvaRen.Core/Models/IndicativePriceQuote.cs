using ZenvaRen.Api.SDK.IndicativePrice;

namespace ZenvaRen.Core.Models;

/// <summary>
/// An indicative insurance price with the request it answers.
/// </summary>
public class IndicativePriceQuote
{
    public IndicativePriceApiRequest Request { get; set; }

    public IndicativePriceApiResponse Response { get; set; }

    public bool HasError { get; set; }

    public bool UnableToGetPrice() => HasError || Response == null || Response.MaximumPremium <= 0;

    /// <summary>
    /// Describes the insurance running cost by the price range.
    /// </summary>
    public string RunningCostExtraInformation()
        => $"Based on an estimated insurance price of £{Response.MinimumPremium:N0} to £{Response.MaximumPremium:N0} a year.";
}
