/*
 * Monthly running cost figures, read from the MonthlyRunningCost object of a status response.
 * Several properties are shorter than their JSON keys; for example, Finance reads FinanceCost and
 * Mot reads MOTCost. A rename must therefore keep the JsonProperty values.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.RunningCosts
{
    public class RunningCostApiResultValue
    {
        /// <summary>
        /// The JSON key is DropinValue, with a lower-case i.
        /// </summary>
        [JsonProperty(PropertyName = "DropinValue")]        
        public double DropInValue { get; set; }
        
        [JsonProperty(PropertyName = "EstimatedFinanceAmount")]         
        public double EstimatedFinanceAmount { get; set; }
        
        [JsonProperty(PropertyName = "FinanceCost")]        
        public double Finance { get; set; }

        [JsonProperty(PropertyName = "FuelCost")]        
        public double Fuel { get; set; }
        
        [JsonProperty(PropertyName = "MOTCost")]        
        public double Mot { get; set; }       

        [JsonProperty(PropertyName = "ServiceCost")]        
        public double Service { get; set; }
        
        [JsonProperty(PropertyName = "Tax")]        
        public double Tax { get; set; }        
    }
}
