/*
 * Converts OidcClient login and refresh outcomes into the app's AuthenticationResult, giving
 * either an error-only result or a populated one. The refresh conversion combines the new tokens
 * with the identity recorded at login.
 */
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using ZenvaRen.Core.Authentication;

namespace ZenvaRen.Mobile.Authentication;

public static class OidcClientExtensions
{
    /// <summary>
    /// Claims are flattened into a dictionary keyed by claim type. When two claims share a type,
    /// the first value is kept.
    /// </summary>
    public static AuthenticationResult ToAuthenticationResult(this LoginResult loginResult)
    {
        // On error only Error and ErrorDescription are copied. Authenticate and RefreshIfNecessary
        // detect failure by a non-empty Error.
        if (loginResult.IsError)
        {
            return new AuthenticationResult(loginResult.Error, loginResult.ErrorDescription);
        }
        else
        {
            // Example: claims role=admin and role=user become the single entry role→admin.
            // Grouping first keeps ToDictionary from throwing on the duplicate key.
            return new AuthenticationResult(
                loginResult.User.Claims.Select(c => new KeyValuePair<string, string>(c.Type, c.Value)).GroupBy(x => x.Key).ToDictionary(g => g.Key, g => g.First().Value),
                loginResult.IdentityToken,
                loginResult.AccessToken,
                loginResult.RefreshToken,
                loginResult.AccessTokenExpiration,
                loginResult.AuthenticationTime
            );
        }
    }

    /// <summary>
    /// On success, claims and AuthenticationTime are taken from initialAuthenticationResult, while
    /// tokens and expiration come from the refresh response. The error path never reads
    /// initialAuthenticationResult.
    /// </summary>
    public static AuthenticationResult ToAuthenticationResult(this RefreshTokenResult refreshTokenResult, AuthenticationResult initialAuthenticationResult)
    {
        if (refreshTokenResult.IsError)
        {
            return new AuthenticationResult(refreshTokenResult.Error, refreshTokenResult.ErrorDescription);
        }
        else
        {
            return new AuthenticationResult(
                initialAuthenticationResult.Claims,
                refreshTokenResult.IdentityToken,
                refreshTokenResult.AccessToken,
                refreshTokenResult.RefreshToken,
                refreshTokenResult.AccessTokenExpiration,
                initialAuthenticationResult.AuthenticationTime
            );
        }
    }
}
