/*
 * Payment plan for a quote, nested in CheapestAnnualResult: deposit, monthly premium, number of
 * payments and total repayable, each read from the matching JSON key.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public class Installments
    {
        [JsonProperty(PropertyName = "Deposit")]
        public double Deposit { get; set; }
        [JsonProperty(PropertyName = "MonthlyPremium")]
        public double MonthlyPremium { get; set; }
        [JsonProperty(PropertyName = "NumberOfPayments")]
        public int NumberOfPayments { get; set; }
        [JsonProperty(PropertyName = "TotalRepayable")]
        public double TotalRepayable { get; set; }
    }
}
