/*
 * Response to a vehicle quick quote. ErrorMessage comes from Message and drives IsError, while
 * InstanceId and ActivityId come from OrchestrationInstanceId and ActivityID. The response can
 * hold a single CheapestAnnualResult, a Results array of the same type, or both, along with the
 * vehicle's make and model.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public class QuickQuoteApiResponse
    {
        [JsonProperty(PropertyName = "Message")]
        public string? ErrorMessage { get; set; }

        [JsonProperty(PropertyName = "OrchestrationInstanceId")]
        public string? InstanceId { get; set; }

        [JsonProperty(PropertyName = "ActivityID")]
        public string? ActivityId { get; set; }

        [JsonProperty(PropertyName = "CheapestAnnualResult")]
        public CheapestAnnualResult? CheapestAnnualResult { get; set; }

        [JsonProperty(PropertyName = "Results")]
        public CheapestAnnualResult[]? Results { get; set; }

        [JsonProperty("VehicleMake")]
        public string? VehicleMake { get; set; }

        [JsonProperty("VehicleModel")]
        public string? VehicleModel { get; set; }
    }
}
