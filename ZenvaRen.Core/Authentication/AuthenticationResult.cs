/*
 * Holds either the claims and tokens of a successful sign-in or an error and its description; the
 * decorators treat a null or empty Error as success.
 */
namespace ZenvaRen.Core.Authentication;

/// <summary>
/// The tokens of a sign-in, or the error that stopped it.
/// </summary>
public class AuthenticationResult
{
    /// <summary>
    /// In an error result every token property stays null and the expiration keeps its default, so
    /// HasUnexpiredAuthenticationResult is false.
    /// </summary>
    public AuthenticationResult(string error, string errorDescription)
    {
        Error = error;
        ErrorDescription = errorDescription;
    }

    /// <summary>
    /// Newtonsoft uses this constructor when the cached result is read back, matching parameters to
    /// JSON property names; Error has no parameter.
    /// </summary>
    [Newtonsoft.Json.JsonConstructor]
    public AuthenticationResult(Dictionary<string, string> claims, string identityToken, string accessToken,
        string refreshToken, DateTimeOffset accessTokenExpiration, DateTimeOffset? authenticationTime)
    {
        Claims = claims;
        IdentityToken = identityToken;
        AccessToken = accessToken;
        RefreshToken = refreshToken;
        AccessTokenExpiration = accessTokenExpiration;
        AuthenticationTime = authenticationTime;
    }

    public Dictionary<string, string> Claims { get; }

    public string IdentityToken { get; }

    public string AccessToken { get; }

    public string RefreshToken { get; }

    public DateTimeOffset AccessTokenExpiration { get; }

    public DateTimeOffset? AuthenticationTime { get; }

    public string Error { get; }

    public string ErrorDescription { get; }

    /// <summary>
    /// The user's identifier (the "sub" claim); null when absent.
    /// </summary>
    public string GetNameIdentifier() => Claims?.GetValueOrDefault("sub");
}
