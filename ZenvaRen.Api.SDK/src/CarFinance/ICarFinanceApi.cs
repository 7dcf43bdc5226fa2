/*
 * Refit contract that posts a car finance request body with a subscription-key header and returns
 * the monthly repayment quote.
 */
using Refit;
using System.Threading.Tasks;

namespace ZenvaRen.Api.SDK.CarFinance
{
    public interface ICarFinanceApi
    {
        [Post("/carfinance/getmonthlyrepayment")]
        Task<CarFinanceApiResponse> GetCarFinanceQuote([Header("Ocp-Apim-Subscription-Key")] string ocpApimSubscriptionKey, [Body] CarFinanceApiRequest request);
    }
}
