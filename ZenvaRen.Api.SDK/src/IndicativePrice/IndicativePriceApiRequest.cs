/*
 * Carries the inputs for an indicative price lookup, which Newtonsoft.Json serializes under the
 * names given in each JsonProperty attribute.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.IndicativePrice;

public sealed record IndicativePriceApiRequest
{
    [JsonProperty("VehicleRegistrationNumber")]
    public string VehicleRegistrationNumber { get; set; }
    
    [JsonProperty("Age")]
    public int Age { get; set; }
    
    /// <summary>
    /// Goes out on the wire as "Mileage", so the C# name and the JSON name differ here.
    /// </summary>
    [JsonProperty("Mileage")]
    public int AnnualMileage { get; set; }
    
    [JsonProperty("YearsNoClaimsBonus")]
    public int YearsNoClaimsBonus { get; set; }
    
    [JsonProperty("NcbCurrentlyProtected")]
    public bool NcbCurrentlyProtected { get; set; }
    
    [JsonProperty("Postcode")]
    public string Postcode { get; set; }
}
