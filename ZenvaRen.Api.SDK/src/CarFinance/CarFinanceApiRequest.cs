/*
 * JSON body for a finance quote request. The JSON names match the properties except APR and Fv,
 * and every field but the rate is a whole number.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.CarFinance
{
    public class CarFinanceApiRequest
    {
        [JsonProperty(PropertyName = "CarValue")]
        public int CarValue { get; set; }
        [JsonProperty(PropertyName = "Term")]
        public int Term { get; set; }
        [JsonProperty(PropertyName = "Deposit")]
        public int Deposit { get; set; }
        [JsonProperty(PropertyName = "APR")]
        public double Apr { get; set; }
        [JsonProperty(PropertyName = "Type")]
        public int Type { get; set; }
        [JsonProperty(PropertyName = "Fv")]
        public int FutureValue { get; set; }
    }
}
