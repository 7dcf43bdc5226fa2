namespace ZenvaRen.Core.Authentication;

public static class AuthenticationServiceExtensions
{
    /// <summary>
    /// True when someone is signed in and the access token has not expired yet.
    /// </summary>
    public static bool HasUnexpiredAuthenticationResult(this IAuthenticationService authenticationService)
        => authenticationService.GetAuthenticationResult()?.AccessTokenExpiration > DateTimeOffset.UtcNow;
}
