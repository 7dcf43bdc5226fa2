/*
 * Refit definition of the motor quick-quote, indicative price and vehicle value endpoints, each
 * sending the caller's key in the Ocp-Apim-Subscription-Key header; routes differ in prefix and
 * version.
 */
using System.Threading.Tasks;
using Refit;
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Api.SDK.VehicleDetails;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public interface IQuickQuoteApi
    {
        [Post("/qq/v3/api/QuickQuote")]
        Task<ApiResponse<string>> GetQuote([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, [Body] QuickQuoteApiRequest request);

        /// <summary>
        /// Unlike the submit call, this returns the deserialized body directly, so with Refit a
        /// failing status surfaces as an exception rather than a response object.
        /// </summary>
        [Get("/qq/v3/api/status/{InstanceId}")]
        Task<QuickQuoteApiResponse> GetQuoteRequestStatus([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, string instanceId);

        [Post("/qq/v2/api/IndicativePrice")]
        Task<IndicativePriceApiResponse> GetIndicativePrice([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, [Body] IndicativePriceApiRequest request);

        [Get("/vehicle/v1/vehiclevalue/{registrationNumber}")]
        Task<VehicleValueApiResponse> GetVehicleValue([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, string registrationNumber);
    }
}
