/*
 * Wraps each MobileBFF GraphQL call in an observable that yields one ApiResponse, carrying either
 * the data or a list of errors. Most public methods first await the injected auth-header delegate.
 * They pass the resulting bearer token and the stored subscription key to the injected API, and
 * hand the call's task to GraphQLToObservable. That helper turns GraphQL errors and exceptions
 * from the API task into an ApiMultiErrorResponse, so callers inspect Error rather than handling
 * OnError for API failures. The vehicle tax and MOT lookup skips the token step and sends only the
 * subscription key. Disposing the service disposes the API it was given.
 */
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using ZenvaRen.Api.SDK.Common;
using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Api.SDK.MobileBFF.User;
using ZenvaRen.Api.SDK.MobileBFF.VehicleDetails;

namespace ZenvaRen.Api.SDK.MobileBFF;

public class MobileBFFService : IMobileBFFService, IDisposable
{
    /// <summary>
    /// Invoked when a token-using method is called, not when its observable is subscribed; the
    /// string it yields goes straight to the API as the bearer token.
    /// </summary>
    private readonly Func<Task<string>> getAuthHeader;
    private readonly string subscriptionKey;
    /// <summary>
    /// Disposed by this service's Dispose, so it is tied to this instance's lifetime.
    /// </summary>
    private readonly IMobileBFFApi mobileBFFApi;

    /// <summary>
    /// Stores its arguments without checks, so a null delegate or API fails only when a method is
    /// first called.
    /// </summary>
    public MobileBFFService(string subscriptionKey,
        Func<Task<string>> getAuthHeader, IMobileBFFApi mobileBFFApi)
    {
        this.subscriptionKey = subscriptionKey;
        this.getAuthHeader = getAuthHeader;
        this.mobileBFFApi = mobileBFFApi;
    }

    public IObservable<ApiResponse<QuoteStatusRewardsAndGiftsResponse, ApiMultiErrorResponse>> GetAccountStatusRewardsAndGifts()
    {
        // The header task starts as soon as this method runs. The API call is made inside
        // SelectMany once the token arrives, so each subscription reuses that token but issues its
        // own request. A faulted header task reaches the subscriber as OnError, because only the
        // API task is covered by GraphQLToObservable's Catch.
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<QuoteStatusRewardsAndGiftsResponse>(
                mobileBFFApi.GetAccountStatusRewardsAndGifts(subscriptionKey, bearerToken)));
    }

    public IObservable<ApiResponse<ClaimResponseType, ApiMultiErrorResponse>> GetClaimById(int claimId)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<ClaimResponseType>(
                mobileBFFApi.GetClaimById(subscriptionKey, bearerToken, claimId)));
    }

    public IObservable<ApiResponse<ClaimLinkResponseType, ApiMultiErrorResponse>> GetClaimLink()
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<ClaimLinkResponseType>(
                mobileBFFApi.GetClaimLink(subscriptionKey, bearerToken)));
    }
    
    public IObservable<ApiResponse<GiftResponseType, ApiMultiErrorResponse>> GetGiftById(string giftId)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<GiftResponseType>(
                    mobileBFFApi.GetGiftByUid(subscriptionKey, bearerToken, giftId)));
    }

    public IObservable<ApiResponse<ClaimCodeResponseType, ApiMultiErrorResponse>> GetClaimCode(int claimId, DateTime date)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<ClaimCodeResponseType>(
                mobileBFFApi.GetClaimCode(subscriptionKey, bearerToken, claimId, date)));
    }
    
    /// <summary>
    /// skip is forwarded unchanged, while the van, travel, pet and motorbike lists take an after
    /// string instead.
    /// </summary>
    public IObservable<ApiResponse<MotorMultiQuoteResponse, ApiMultiErrorResponse>> GetMotorQuotes(int skip)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<MotorMultiQuoteResponse>(
                mobileBFFApi.GetMotorQuotes(subscriptionKey, bearerToken, skip)));
    }

    public IObservable<ApiResponse<MotorSingleQuoteResponse, ApiMultiErrorResponse>> GetMotorQuoteById(string activityIdentifier)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<MotorSingleQuoteResponse>(
                mobileBFFApi.GetMotorQuoteById(subscriptionKey, bearerToken, activityIdentifier)));
    }
    
    public IObservable<ApiResponse<VanMultiQuoteResponse, ApiMultiErrorResponse>> GetVanQuotes(string after)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<VanMultiQuoteResponse>(
                mobileBFFApi.GetVanQuotes(subscriptionKey, bearerToken, after)));
    }

    public IObservable<ApiResponse<HomeMultiQuoteResponse, ApiMultiErrorResponse>> GetHomeQuotes(int skip)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<HomeMultiQuoteResponse>(
                mobileBFFApi.GetHomeQuotes(subscriptionKey, bearerToken, skip)));
    }

    public IObservable<ApiResponse<HomeSingleQuoteResponse, ApiMultiErrorResponse>> GetHomeQuoteById(string activityIdentifier)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<HomeSingleQuoteResponse>(
                mobileBFFApi.GetHomeQuoteById(subscriptionKey, bearerToken, activityIdentifier)));
    }

    public IObservable<ApiResponse<TravelMultiQuoteResponse, ApiMultiErrorResponse>> GetTravelQuotes(string after)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<TravelMultiQuoteResponse>(
                mobileBFFApi.GetTravelQuotes(subscriptionKey, bearerToken, after)));
    }
    
    public IObservable<ApiResponse<PetMultiQuoteResponse, ApiMultiErrorResponse>> GetPetQuotes(string after)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<PetMultiQuoteResponse>(
                mobileBFFApi.GetPetQuotes(subscriptionKey, bearerToken, after)));
    }
    
    public IObservable<ApiResponse<MotorbikeMultiQuoteResponse, ApiMultiErrorResponse>> GetMotorbikeQuotes(string after)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<MotorbikeMultiQuoteResponse>(
                mobileBFFApi.GetMotorbikeQuotes(subscriptionKey, bearerToken, after)));
    }

    /// <summary>
    /// Shares AllRecentQuoteResponse with GetRecentOtherQuotes; the two differ only in which API
    /// method they call.
    /// </summary>
    public IObservable<ApiResponse<AllRecentQuoteResponse, ApiMultiErrorResponse>> GetRecentVehicleQuotes(int skip, QuotesNeedsUpdates quotesNeedsUpdates)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<AllRecentQuoteResponse>(
                mobileBFFApi.GetRecentVehicleQuotes(subscriptionKey, bearerToken, skip, quotesNeedsUpdates)));
    }
    
    public IObservable<ApiResponse<AllRecentQuoteResponse, ApiMultiErrorResponse>> GetRecentOtherQuotes(int skip, QuotesNeedsUpdates quotesNeedsUpdates)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<AllRecentQuoteResponse>(
                mobileBFFApi.GetRecentOtherQuotes(subscriptionKey, bearerToken, skip, quotesNeedsUpdates)));
    }
    
    public IObservable<ApiResponse<AddressLookupResponse, ApiMultiErrorResponse>> GetAddressesByPostcode(string postcode)
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<AddressLookupResponse>(
                mobileBFFApi.GetAddressesByPostcode(subscriptionKey, bearerToken, postcode)));
    }

    public IObservable<ApiResponse<UserProfileLookupResponse, ApiMultiErrorResponse>> GetUserProfile()
    {
        return getAuthHeader.Invoke().ToObservable()
            .SelectMany(bearerToken => GraphQLToObservable<UserProfileLookupResponse>(
                mobileBFFApi.GetUserProfile(subscriptionKey, bearerToken)));
    }

    /// <summary>
    /// Fetches no header, and the API task is created as soon as this method runs rather than on
    /// subscription.
    /// </summary>
    public IObservable<ApiResponse<VehicleTaxAndMotResponse, ApiMultiErrorResponse>> GetVehicleTaxAndMotInformation(string registration)
    {
        return GraphQLToObservable<VehicleTaxAndMotResponse>(
            mobileBFFApi.GetVehicleTaxAndMotInformation(subscriptionKey, registration));
    }

    /// <summary>
    /// Only the injected API is released; the header delegate is left untouched.
    /// </summary>
    public void Dispose()
    {
        mobileBFFApi.Dispose();
    }
     
    /// <summary>
    /// Maps one GraphQL response task to a single-item observable, so success, GraphQL errors and
    /// exceptions from the task all arrive through OnNext.
    /// </summary>
    private IObservable<ApiResponse<T, ApiMultiErrorResponse>> GraphQLToObservable<T>(Task<GraphQL.GraphQLResponse<T>> graphQLResponse)
    {
        return graphQLResponse.ToObservable()
            .Select(response =>
            {
                // Each GraphQL error becomes an ApiErrorResponse that keeps its message; when the
                // response has no Errors the list stays null.
                var errorResponse = new ApiMultiErrorResponse
                {
                    Errors = response.Errors?.Select(error =>
                    {
                        var apiError = new ApiErrorResponse { Error = error.Message };
                        // A code is copied only when the extensions hold a non-empty string under
                        // code: extensions {code: "NOT_FOUND"} give Code "NOT_FOUND", while a
                        // missing, empty or non-string code leaves Code unset.
                        if (error.Extensions != null && error.Extensions.TryGetValue("code", out var code) && code is string codeStr && !string.IsNullOrEmpty(codeStr))
                        {
                            apiError.Code = codeStr;
                        }
                        
                        return apiError;
                    }).ToList()
                };

                // Error is set only for a non-empty list, so an empty errors array counts as
                // success. Data is kept even alongside errors, so callers can receive partial
                // data. An exception from the task is caught below and returned as a response
                // whose Error is built from the exception and whose Response stays at its default.
                return new ApiResponse<T, ApiMultiErrorResponse>
                {
                    Error = errorResponse.Errors is not null && errorResponse.Errors.Count > 0 ? errorResponse : null,
                    Response = response.Data
                };
            })
            .Catch((Exception exception) => Observable.Return(new ApiResponse<T, ApiMultiErrorResponse>
            {
                Error = exception.ExceptionContentsAsMultiApiErrorResponse()
            }));
    }
}
