/*
 * Input for GetRunningCosts: the registration and annual mileage that are passed to the API call.
 */
namespace ZenvaRen.Api.SDK.RunningCosts
{
    public class RunningCostsApiRequest
    {
        public int AnnualMileage { get; set; }
        public string Registration { get; set; }
    }
}
