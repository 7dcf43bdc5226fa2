/*
 * Response to a home quick quote. The JSON Message fills ErrorMessage, which IsError tests, and
 * Results holds CheapestAnnualHomeResult entries; a nullable member stays null when its key is
 * absent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public class HomeQuickQuoteApiResponse
    {
        [JsonProperty(PropertyName = "Message")]
        public string? ErrorMessage { get; set; }

        [JsonProperty(PropertyName = "OrchestrationInstanceId")]
        public string? InstanceId { get; set; }

        [JsonProperty(PropertyName = "CustomerActivityGuid")]
        public string? ActivityId { get; set; }

        [JsonProperty(PropertyName = "Results")]
        public CheapestAnnualHomeResult[]? Results { get; set; }
    }
}
