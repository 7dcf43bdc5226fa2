/*
 * Reads the checkStatusUrl value from a home quote request's JSON response.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public class HomeQuoteRequestResponse
    {
        [JsonProperty(PropertyName = "checkStatusUrl")]
        public string CheckStatusUrl { get; set; }
    }
}
