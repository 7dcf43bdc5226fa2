using ZenvaRen.Api.SDK.IndicativePrice;

namespace ZenvaRen.Core.Models;

/// <summary>
/// An indicative insurance price with the request it answers.
/// </summary>
public class IndicativePriceQuote
{
    public IndicativePriceApiRequest Request { get; set; }

    public IndicativePriceApiResponse Result { get; set; }

    public bool HasError { get; set; }

    public bool UnableToGetPrice() => HasError || Result == null || Result.MaximumPremium <= 0;

    /// <summary>
    /// Describes the insurance running cost by the price range.
    /// </summary>
    public string RunningCostExtraInformation()
        => $"Based on an estimated insurance price of £{Result.MinimumPremium:N0} to £{Result.MaximumPremium:N0} a year.";
}
