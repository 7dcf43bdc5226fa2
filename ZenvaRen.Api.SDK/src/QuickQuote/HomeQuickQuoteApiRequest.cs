/*
 * Request body for a home quick quote; Email is sent under the key EmailAddress, and InstanceId is
 * kept out of the JSON.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public class HomeQuickQuoteApiRequest
    {
        [JsonProperty("EmailAddress")]
        public string? Email { get; set; }

        [JsonProperty("CoverType")]
        public int CoverType { get; set; }

        [JsonIgnore]
        public string? InstanceId { get; set; }
    }
}
