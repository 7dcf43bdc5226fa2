/*
 * Service surface over the quick-quote APIs: motor and home quote submission, status reads by
 * instance id, indicative price and vehicle value. Every call returns an observable of an
 * ApiResponse pairing the payload with ApiErrorResponse, the single-error form rather than the
 * multi-error one used by the mobile calls.
 */
using System;
using ZenvaRen.Api.SDK.Common;
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Api.SDK.VehicleDetails;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public interface IQuickQuoteService
    {
        IObservable<ApiResponse<QuoteRequestResponse, ApiErrorResponse>>GetQuote(QuickQuoteApiRequest request);

        IObservable<ApiResponse<QuickQuoteApiResponse, ApiErrorResponse>> GetQuoteRequestStatus(string instanceId);

        IObservable<ApiResponse<QuoteRequestResponse, ApiErrorResponse>> GetHomeQuote(HomeQuickQuoteApiRequest request);

        IObservable<ApiResponse<HomeQuickQuoteApiResponse, ApiErrorResponse>> GetHomeQuoteRequestStatus(string instanceId);  

        IObservable<ApiResponse<IndicativePriceApiResponse, ApiErrorResponse>> GetIndicativePrice(IndicativePriceApiRequest request);

        IObservable<ApiResponse<VehicleValueApiResponse, ApiErrorResponse>> GetVehicleValue(string registrationNumber);
    }
}
