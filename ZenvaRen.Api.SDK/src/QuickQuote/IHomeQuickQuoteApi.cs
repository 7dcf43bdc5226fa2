/*
 * Refit contract for home quick quotes: one call posts the request and the other fetches request
 * status by instanceId. Both return ApiResponse<string>, which keeps the status code and leaves
 * body parsing to the caller.
 */
using ZenvaRen.Api.SDK.IndicativePrice;
using Refit;
using System.Threading.Tasks;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public interface IHomeQuickQuoteApi
    {
        [Post(RequestUris.GetHomeQuickQuote)]
        Task<ApiResponse<string>> GetQuote([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, [Body] HomeQuickQuoteApiRequest request);

        [Get(RequestUris.GetQuoteRequestStatus)]
        Task<ApiResponse<string>> GetQuoteRequestStatus([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, [AliasAs("instanceId")] string instanceId);
    }
}
