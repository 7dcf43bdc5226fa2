/*
 * One MOT test record read from JSON: test date, odometer reading and unit, test number, pass
 * flag, expiry date, lists of advisory and failure texts, and counts of dangerous, major and minor
 * items.
 */
using System;
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.VehicleDetails
{
    public class Mot
    {
        [JsonProperty(PropertyName = "TestDate")]
        public DateTime TestDate { get; set; }
        [JsonProperty(PropertyName = "OdometerUnit")]
        public string OdometerUnit { get; set; }
        [JsonProperty(PropertyName = "Odometer")]
        public int Odometer { get; set; }
        [JsonProperty(PropertyName = "OdometerRead")]
        public string OdometerRead { get; set; }
        /// <summary>
        /// MotNumber is a long, so test numbers beyond the int range still fit.
        /// </summary>
        [JsonProperty(PropertyName = "MotNumber")]
        public long MotNumber { get; set; }
        /// <summary>
        /// Bound to the JSON key TestResult rather than to a key named after the property.
        /// </summary>
        [JsonProperty(PropertyName = "TestResult")]
        public bool TestPassed { get; set; }      
        [JsonProperty(PropertyName = "ExpiryDate")]
        public DateTime ExpiryDate { get; set; }
        [JsonProperty(PropertyName = "AdvisoryNoticeItems")]
        public string[] AdvisoryNoticeItems { get; set; }
        [JsonProperty(PropertyName = "ReasonsForFailure")]
        public string[] ReasonsForFailure { get; set; }
        [JsonProperty(PropertyName = "DangerousCount")]
        public int DangerousCount { get; set; }
        [JsonProperty(PropertyName = "MajorCount")]
        public int MajorCount { get; set; }
        [JsonProperty(PropertyName = "MinorCount")]
        public int MinorCount { get; set; }
    }
}
