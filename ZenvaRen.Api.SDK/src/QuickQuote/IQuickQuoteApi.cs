/*
 * Refit contract for motor quick quotes, indicative prices and vehicle values; each call sends the
 * subscription key header. Starting a quote returns ApiResponse<string>, while the status, price
 * and value calls deserialise into typed response objects.
 */
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Api.SDK.VehicleDetails;
using Refit;
using System.Threading.Tasks;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public interface IQuickQuoteApi
    {
        [Post(RequestUris.GetQuickQuote)]
        Task<ApiResponse<string>> GetQuote([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, [Body] QuickQuoteApiRequest request);

        [Get(RequestUris.GetQuoteRequestStatus)]
        Task<QuickQuoteApiResponse> GetQuoteRequestStatus([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, [AliasAs("instanceId")] string instanceId);

        /// <summary>
        /// The request has no [Body] attribute on this GET, so Refit sends its properties as query
        /// parameters.
        /// </summary>
        [Get(RequestUris.GetIndicativePrice)]
        Task<IndicativePriceApiResponse> GetIndicativePrice([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, IndicativePriceApiRequest request);

        [Get(RequestUris.GetVehicleValue)]
        Task<VehicleValueApiResponse> GetVehicleValue([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, [AliasAs("registrationNumber")] string registrationNumber);
    }
}
