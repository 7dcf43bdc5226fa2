/*
 * Holds an indicative price range read through Newtonsoft.Json, with a derived midpoint for
 * convenience.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.IndicativePrice;

public sealed record IndicativePriceApiResponse
{
    [JsonProperty("MinimumPremium")]
    public double MinimumPremium { get; set; }
    
    [JsonProperty("MaximumPremium")]
    public double MaximumPremium { get; set; }

    [JsonProperty("ConfidenceLevel")]
    public int ConfidenceLevel { get; set; }
    
    /// <summary>
    /// Computed locally and excluded from JSON; for example, a minimum of 300 and a maximum of 500
    /// give 400.
    /// </summary>
    [JsonIgnore]
    public double AveragePremium => (MinimumPremium + MaximumPremium) / 2.0;
}
