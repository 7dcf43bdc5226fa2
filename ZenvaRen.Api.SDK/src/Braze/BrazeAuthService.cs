/*
 * Fetches a token by first awaiting the supplied bearer-token delegate, then passing that token to
 * IBrazeAuthApi. The result comes back as an ApiResponse with either Response or Error set, never
 * both.
 */
using ZenvaRen.Api.SDK.Common;
using System;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace ZenvaRen.Api.SDK.Braze
{
    public class BrazeAuthService : IBrazeAuthService
    {
        private readonly IBrazeAuthApi brazeAuthApi;
        private readonly Func<Task<string>> getAuthToken;
        public BrazeAuthService(
            Func<Task<string>> getAuthToken,
            IFactory<IBrazeAuthApi> restServiceFactory)
            : this(getAuthToken, restServiceFactory.Create())
        { }

        public BrazeAuthService(
            Func<Task<string>> getAuthToken,
            IBrazeAuthApi brazeAuthApi)
        {
            this.getAuthToken = getAuthToken;
            this.brazeAuthApi = brazeAuthApi;
        }

        public IObservable<ApiResponse<BrazeTokenResponse, ApiErrorResponse>> GetAuthToken()
        {
            // The delegate runs as soon as GetAuthToken is called, not on subscription. Catch
            // wraps only the inner API call, so a failing delegate surfaces as OnError rather than
            // as an Error item.
            return getAuthToken.Invoke().ToObservable().SelectMany(bearerToken =>
                brazeAuthApi.GetAuthToken(bearerToken).ToObservable()
                .Select(response => new ApiResponse<BrazeTokenResponse, ApiErrorResponse> { Response = response })
                .Catch((Exception exception) => exception.ExceptionContentsAsApiErrorResponseAsync().ToObservable()
                        .Select(err => new ApiResponse<BrazeTokenResponse, ApiErrorResponse> { Error = err })));
        }
    }
}
