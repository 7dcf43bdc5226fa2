/*
 * Holds one home quote result read from JSON by Newtonsoft.Json: a brand's name and id, its annual
 * premium and an inception limit date. HomeQuickQuoteApiResponse carries an array of these.
 */
using System;
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public class CheapestAnnualHomeResult
    {
        [JsonProperty(PropertyName = "BrandName")]
        public string? BrandName { get; set; }

        [JsonProperty("BrandId")]
        public int BrandId { get; set; }

        [JsonProperty(PropertyName = "AnnualPremium")]
        public double AnnualPremium { get; set; }

        [JsonProperty(PropertyName = "InceptionLimit")]
        public DateTime InceptionLimit { get; set; }
    }
}
