/*
 * Refit definition of the home quick-quote endpoints: submit posts the request body, status reads
 * by instance id, and both send the key as a header and return the body as a string.
 */
using System.Threading.Tasks;
using Refit;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public interface IHomeQuickQuoteApi
    {
        [Post("/homequickquote/v1/SubmitQuickQuote")]
        Task<ApiResponse<string>> GetQuote([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, [Body] HomeQuickQuoteApiRequest request);

        [Get("/homequickquote/v1/status/{InstanceId}")]
        Task<ApiResponse<string>> GetQuoteRequestStatus([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, string instanceId);
    }
}
