/*
 * Observable wrapper around the car finance quote call that yields either the quote or an API
 * error response.
 */
using ZenvaRen.Api.SDK.Common;
using ZenvaRen.Api.SDK.EndpointProviders;
using System;

namespace ZenvaRen.Api.SDK.CarFinance
{
    public interface ICarFinanceService
    {
        IObservable<ApiResponse<CarFinanceApiResponse, ApiErrorResponse>> GetCarFinanceQuote(CarFinanceApiRequest request);
    }
}
