/*
 * Manages OIDC sign-in for the app. It reads the current AuthenticationResult through an injected
 * delegate, then reuses it, refreshes its tokens, or falls back to an interactive browser login,
 * and it also performs sign-out. The class stores no tokens itself: each new or refreshed result
 * is only returned to the caller. Every operation builds a fresh OidcClient from fixed constants.
 * Successes and failures go to analytics, with login and sign-out exceptions mapped to error
 * codes.
 */
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Services.FeatureProvider;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using static ZenvaRen.Core.Analytics.TrackingEvents.Errors;
using static ZenvaRen.Core.Analytics.TrackingEvents.GeneralEventProperties;
using static ZenvaRen.Core.Analytics.TrackingEvents.Others.Events;

namespace ZenvaRen.Mobile.Authentication;

public class OidcClientAuthenticationService : IAuthenticationService
{
    /// <summary>
    /// Only RefreshIfNecessary uses this margin: a token expiring at 12:00 UTC becomes due for
    /// refresh once the time passes 11:55.
    /// </summary>
    private const int AttemptRefreshBeforeAccessTokenExpiresMinutes = 5;

    private readonly IAnalyticsService analyticsService;
    private readonly IFeatureProvider featureProvider;

    public OidcClientAuthenticationService(
        Func<AuthenticationResult> getAuthenticationResultDelegate,
        IAnalyticsService analyticsService,
        IFeatureProvider featureProvider)
    {
        GetAuthenticationResultDelegate = getAuthenticationResultDelegate;
        this.analyticsService = analyticsService;
        this.featureProvider = featureProvider;
    }

    /// <summary>
    /// Source of the current result. The public setter lets it be replaced after construction, and
    /// when it is null every lookup yields null.
    /// </summary>
    public Func<AuthenticationResult> GetAuthenticationResultDelegate { get; set; }

    public AuthenticationResult GetAuthenticationResult()
    {
        return GetAuthenticationResultDelegate != null
            ? GetAuthenticationResultDelegate()
            : null;
    }

    public async Task LoadPreviousAuthenticationResult()
    {
    }

    public async Task ClearAuthenticationResult()
    {
    }

    /// <summary>
    /// Returns null when there is no current result or the refresh throws. It returns the existing
    /// result when that result is still fresh or has no refresh token, and otherwise the refreshed
    /// result, which may carry an Error. It never opens the login UI.
    /// </summary>
    public async Task<AuthenticationResult> RefreshIfNecessary()
    {
        var preExistingAuthenticationResult = GetAuthenticationResult();
        if (preExistingAuthenticationResult != null)
        {
            var now = DateTime.UtcNow;
            // Converting to UTC before comparing with DateTime.UtcNow stops a local-time
            // expiration from shifting the window by the time-zone offset.
            var utcAccessTokenExpiration = preExistingAuthenticationResult.AccessTokenExpiration.ToUniversalTime();
            // check if access token will expire soon
            var soonExpireTime = utcAccessTokenExpiration.Subtract(TimeSpan.FromMinutes(AttemptRefreshBeforeAccessTokenExpiresMinutes));
            // The comparison is strict: with expiry at 12:00, a refresh happens at 11:55:01 but
            // not at exactly 11:55:00.
            if (soonExpireTime < now && !string.IsNullOrEmpty(preExistingAuthenticationResult.RefreshToken))
            {
                try
                {
                    var refreshResult = await GetClient().RefreshTokenAsync(preExistingAuthenticationResult.RefreshToken);
                    var authenticationResult = refreshResult.ToAuthenticationResult(preExistingAuthenticationResult);
                    // Only a successful refresh is tracked, tagged Automatic to tell it apart from
                    // the Manual refresh in Authenticate. A failed refresh is still returned, so
                    // the caller can read its Error.
                    if (string.IsNullOrEmpty(authenticationResult.Error))
                    {
                        analyticsService.TrackEvent(AccessTokenRefreshed,
                            new Dictionary<string, object>
                            {
                                { TrackingEvents.GeneralEventProperties.Type, "Automatic" }
                            });
                    }
                    return authenticationResult;
                }
                catch (Exception ex)
                {
                    // Any exception from building the client or refreshing is tracked and mapped
                    // to null, the same outcome as having no result at all.
                    analyticsService.TrackError(StartUpOrResumeRefreshTokenErrorType, ex.Message);
                    return null;
                }
            }
            else
            {
                return preExistingAuthenticationResult;
            }
        }
        return null;
    }

    /// <summary>
    /// Unlike RefreshIfNecessary, this refreshes only once the token has actually expired, with no
    /// five-minute margin. A failed refresh falls back to interactive login instead of returning
    /// null.
    /// </summary>
    public async Task<AuthenticationResult> Authenticate()
    {
        var client = GetClient();
        var preExistingAuthenticationResult = GetAuthenticationResult();
        // preexisting auth result
        if (preExistingAuthenticationResult != null)
        {
            RefreshTokenResult refreshResult = null;
            // check if access token has expired
            if (preExistingAuthenticationResult.AccessTokenExpiration.ToUniversalTime() < DateTime.UtcNow
                && !string.IsNullOrEmpty(preExistingAuthenticationResult.RefreshToken))
            {
                try
                {
                    // refresh the tokens
                    refreshResult = await client.RefreshTokenAsync(preExistingAuthenticationResult.RefreshToken);
                }
                catch (Exception ex)
                {
                    analyticsService.TrackError(AuthenticateRefreshTokenErrorType, ex.Message);
                    // A thrown refresh is logged under its own error type and then handed to
                    // interactive login.
                    return await ShowLogin();
                }

                // refresh has failed
                if (refreshResult != null
                    && !string.IsNullOrEmpty(refreshResult.ToAuthenticationResult(preExistingAuthenticationResult).Error))
                {
                    // A refresh that answers with an error also falls back to login, so this
                    // branch never returns an error-carrying refresh result.
                    return await ShowLogin();
                }

                var authenticationResult = refreshResult.ToAuthenticationResult(preExistingAuthenticationResult);

                if (string.IsNullOrEmpty(authenticationResult.Error))
                {
                    analyticsService.TrackEvent(AccessTokenRefreshed,
                        new Dictionary<string, object>
                        {
                            { TrackingEvents.GeneralEventProperties.Type, "Manual" }
                        });
                }

                return authenticationResult;
            }

            // Reached when the token has not expired yet, or when it has expired but no refresh
            // token exists; either way the existing result comes back unchanged.
            return preExistingAuthenticationResult;
        }
        return await ShowLogin();
    }

    public async Task<SignOutResult> Signout()
    {
        try
        {
            var client = GetClient();
            var authenticationResult = GetAuthenticationResult();

            var logoutRequest = new LogoutRequest
            {
                IdTokenHint = authenticationResult?.IdentityToken, // Pass the id_token_hint to the identity server, idsrv will then know which session to logout
            };

            var result = await client.LogoutAsync(logoutRequest);

            // User cancellation is not tracked as an error, but its Error is still passed back
            // inside SignOutResult.
            if (result.IsError && result.Error != AuthErrorMessages.Canceled)
            {
                analyticsService.TrackError(SignOutErrorType, result.Error);
            }

            return new SignOutResult(result.Error);
        }
        catch (Exception ex)
        {
            // An InvalidOperationException is reported to the caller as a connectivity error, and
            // every other exception becomes the generic error. Analytics receives the exception
            // message in both cases.
            if (ex is InvalidOperationException)
            {
                analyticsService.TrackError(SignOutInternetConnectivityErrorType, ex.Message);
                return new SignOutResult(AuthErrorMessages.InternetConnectivityError);
            }
            else
            {
                analyticsService.TrackError(SignOutErrorType, ex.Message);
                return new SignOutResult(AuthErrorMessages.GenericError);
            }
        }
    }

    /// <summary>
    /// Runs the browser login with a default LoginRequest and does not let exceptions escape:
    /// failures come back as a result whose Error is set.
    /// </summary>
    private async Task<AuthenticationResult> ShowLogin()
    {
        try
        {
            var result = await GetClient().LoginAsync(new LoginRequest());
            if (result.IsError && result.Error != AuthErrorMessages.Canceled)
            {
                analyticsService.TrackError(LoginErrorType, result.Error);
            }
            return result.ToAuthenticationResult();
        }
        catch (Exception ex)
        {
            if (ex is InvalidOperationException)
            {
                analyticsService.TrackError(LoginInternetConnectivityErrorType, ex.Message);
                // Wrapping the error string in a LoginResult lets the same conversion produce an
                // error-only AuthenticationResult.
                return new LoginResult(AuthErrorMessages.InternetConnectivityError).ToAuthenticationResult();
            }
            else
            {
                analyticsService.TrackError(LoginErrorType, ex.Message);
                return new LoginResult(AuthErrorMessages.GenericError).ToAuthenticationResult();
            }
        }
    }

    /// <summary>
    /// A new client is built on every call, so nothing held by one client instance carries over to
    /// the next operation.
    /// </summary>
    private OidcClient GetClient()
    {
        var options = new OidcClientOptions
        {
            Authority = AuthenticationConstants.AuthorityUrl,
            ClientId = AuthenticationConstants.ClientId,
            Scope = AuthenticationConstants.Scope,
            RedirectUri = AuthenticationConstants.RedirectUri,
            PostLogoutRedirectUri = AuthenticationConstants.PostLogoutRedirectUri,
            Browser = new WebAuthenticatorBrowser(featureProvider)
        };

        return new OidcClient(options);
    }
}
