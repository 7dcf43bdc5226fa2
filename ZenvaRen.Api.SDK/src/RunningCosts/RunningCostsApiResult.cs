/*
 * Body of a finished running cost status response; when Success is false, the service discards it
 * and reads an error from the same body instead.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.RunningCosts
{
    
    public class RunningCostsApiResult
    {
        [JsonProperty(PropertyName = "MonthlyRunningCost")]
        public RunningCostApiResultValue RunningCostApiResultValue { get; set; }

        [JsonProperty(PropertyName = "Success")]
        public bool Success { get; set; }
    }
}
