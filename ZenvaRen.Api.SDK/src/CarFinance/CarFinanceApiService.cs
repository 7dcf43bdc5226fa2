/*
 * Requests finance quotes through ICarFinanceApi, sending the stored subscription key with each
 * call. Each result becomes an ApiResponse whose Response holds the quote or whose Error holds the
 * converted exception.
 */
using ZenvaRen.Api.SDK.Common;
using System;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace ZenvaRen.Api.SDK.CarFinance
{
    using ApiCarFinanceResponse = ApiResponse<CarFinanceApiResponse, ApiErrorResponse>;

    public class CarFinanceApiService : ICarFinanceService
    {
        private readonly string subscriptionKey;
        private readonly ICarFinanceApi carFinanceApi;

        /// <summary>
        /// Create is called once here, so every quote shares a single API client for the service's
        /// lifetime.
        /// </summary>
        public CarFinanceApiService(
            string subscriptionKey,
            IFactory<ICarFinanceApi> restServiceFactory)
            : this(subscriptionKey, restServiceFactory.Create())
        { }

        public CarFinanceApiService(
            string subscriptionKey,
            ICarFinanceApi carFinanceApi)
        {
            this.subscriptionKey = subscriptionKey;
            this.carFinanceApi = carFinanceApi;
        }

        /// <summary>
        /// The API call is made when this method runs, not on subscription, since ToObservable
        /// wraps the task it returns.
        /// </summary>
        public IObservable<ApiCarFinanceResponse> GetCarFinanceQuote(CarFinanceApiRequest request)
            => carFinanceApi.GetCarFinanceQuote(subscriptionKey, request).ToObservable()
                .Select(response => new ApiCarFinanceResponse { Response = response })
                .Catch((Exception exception) => exception.ExceptionContentsAsApiErrorResponseAsync().ToObservable()
                    .Select(err => new ApiCarFinanceResponse { Error = err }));
    }
}
