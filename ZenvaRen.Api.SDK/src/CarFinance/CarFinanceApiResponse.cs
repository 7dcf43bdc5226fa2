/*
 * Deserialized finance quote that echoes the request inputs alongside computed repayment totals.
 * Monetary values come back as doubles, although the request sends them as ints.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.CarFinance
{
    public class CarFinanceApiResponse
    {
        [JsonProperty(PropertyName = "MonthlyTotalRepayment")]
        public double MonthlyTotalRepayment { get; set; }
        [JsonProperty(PropertyName = "MonthlyWithoutInterest")]
        public double MonthlyWithoutInterest { get; set; }
        [JsonProperty(PropertyName = "TotalAmountRepayment")]
        public double TotalAmountRepayment { get; set; }
        [JsonProperty(PropertyName = "TotalInterest")]
        public double TotalInterest { get; set; }
        [JsonProperty(PropertyName = "CarValue")]
        public double CarValue { get; set; }
        [JsonProperty(PropertyName = "Term")]
        public int Term { get; set; }
        [JsonProperty(PropertyName = "Deposit")]
        public double Deposit { get; set; }
        [JsonProperty(PropertyName = "APR")]
        public double Apr { get; set; }
        [JsonProperty(PropertyName = "Type")]
        public int Type { get; set; }
        [JsonProperty(PropertyName = "Fv")]
        public int FutureValue { get; set; }
        /// <summary>
        /// Read from the body's ERROR key, so a message here arrives inside ApiResponse.Response,
        /// not ApiResponse.Error, and callers need to check it separately.
        /// </summary>
        [JsonProperty(PropertyName = "ERROR")]
        public string ErrorMessage { get; set; }
    }
}
