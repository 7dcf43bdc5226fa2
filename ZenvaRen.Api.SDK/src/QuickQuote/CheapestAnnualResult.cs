/*
 * Holds one vehicle quote result read by Newtonsoft.Json: brand, annual premium, inception limit,
 * an optional Installments breakdown, total excess, cover extras as strings and a star rating.
 * QuickQuoteApiResponse uses this type both for its single cheapest result and for its Results
 * array.
 */
using System;
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public class CheapestAnnualResult
    {
        [JsonProperty(PropertyName = "BrandName")]
        public string? BrandName { get; set; }

        [JsonProperty("BrandId")]
        public int BrandId { get; set; }

        [JsonProperty(PropertyName = "AnnualPremium")]
        public double AnnualPremium { get; set; }

        [JsonProperty(PropertyName = "InceptionLimit")]
        public DateTime InceptionLimit { get; set; }

        [JsonProperty(PropertyName = "Installments")]
        public Installments? Installments { get; set; }

        /// <summary>
        /// The JSON key here is spelled differently from the property, and renaming either side
        /// changes which field gets read.
        /// </summary>
        [JsonProperty(PropertyName = "TotalExcees")]
        public double TotalExcess { get; set; }

        [JsonProperty(PropertyName = "LegalCover")]
        public string? LegalCover { get; set; }

        [JsonProperty(PropertyName = "BreakdownCover")]
        public string? BreakdownCover { get; set; }

        [JsonProperty(PropertyName = "CourtesyCar")]
        public string? CourtesyCar { get; set; }

        [JsonProperty(PropertyName = "WindscreenCover")]
        public string? WindscreenCover { get; set; }

        [JsonProperty(PropertyName = "DefactoStarRating")]
        public int DefactoStarRating { get; set; }
    }
}
