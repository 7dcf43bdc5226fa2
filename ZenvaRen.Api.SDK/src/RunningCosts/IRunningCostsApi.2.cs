/*
 * Refit definition of the running-costs endpoints; both send the key as a header and return the
 * body as a string.
 */
using System.Threading.Tasks;
using Refit;

namespace ZenvaRen.Api.SDK.RunningCosts
{
    public interface IRunningCostsApi
    {
        /// <summary>
        /// annualMileage fills the MilesPerYear query value and registrationNumber fills the path.
        /// </summary>
        [Get("/carownershipcost/calculate/{registrationNumber}?MilesPerYear={annualMileage}")]
        Task<ApiResponse<string>> GetRunningCosts([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, string registrationNumber, int annualMileage);

        [Get("/carownershipcost/{instanceId}")]
        Task<ApiResponse<string>> GetRunningCostsRequestStatus([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, string instanceId);
    }
}
