/*
 * Request body for a vehicle quick quote; its keys are lower case (emailAddress,
 * vehicleregistrationnumber), and InstanceId never goes into the JSON.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public class QuickQuoteApiRequest
    {
        [JsonProperty("emailAddress")]
        public string? Email { get; set; }

        [JsonProperty("vehicleregistrationnumber")]
        public string? Registration { get; set; }
        
        [JsonIgnore]
        public string? InstanceId { get; set; }
    }
}
