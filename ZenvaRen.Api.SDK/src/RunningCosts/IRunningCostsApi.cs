/*
 * Refit contract for vehicle running costs: a POST that takes a registration and annual mileage,
 * and a status GET by instanceId, both returning ApiResponse<string>.
 */
using Refit;
using System.Threading.Tasks;

namespace ZenvaRen.Api.SDK.RunningCosts
{
    public interface IRunningCostsApi
    {
        /// <summary>
        /// Registration and mileage are sent as aliased parameters rather than a request body, even
        /// though this is a POST.
        /// </summary>
        [Post(RequestUris.GetRunningCosts)]
        Task<ApiResponse<string>> GetRunningCosts([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, [AliasAs("registrationNumber")] string registrationNumber, [AliasAs("annualMileage")] int annualMileage);

        [Get(RequestUris.GetRunningCostsRequestStatus)]
        Task<ApiResponse<string>> GetRunningCostsRequestStatus([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, [AliasAs("instanceId")] string instanceId);
    }
}
