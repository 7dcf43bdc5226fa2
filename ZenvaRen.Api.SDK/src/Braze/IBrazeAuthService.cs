/*
 * Exposes the Braze token fetch as an observable that yields either the token or an API error.
 */
using ZenvaRen.Api.SDK.Common;
using System;

namespace ZenvaRen.Api.SDK.Braze
{
    public interface IBrazeAuthService
    {
        IObservable<ApiResponse<BrazeTokenResponse, ApiErrorResponse>> GetAuthToken();
    }
}
