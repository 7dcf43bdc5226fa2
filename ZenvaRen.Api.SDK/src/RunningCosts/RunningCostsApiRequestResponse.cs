/*
 * Filled from response headers, not JSON: InstanceId names the job to poll, and RetryAfter is the
 * wait in seconds.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.RunningCosts
{
    public class RunningCostsApiRequestResponse
    {
        [JsonIgnore]
        public string InstanceId { get; set; }

        [JsonIgnore]
        public int RetryAfter { get; set; }
    }
}
