using ZenvaRen.Core.Config;

namespace ZenvaRen.Core.Authentication;

/// <summary>
/// The sign-in client's settings. With ZENVAREN_ENDPOINT_BASE set the authority is that base URL.
/// </summary>
public static class AuthenticationConstants
{
    public static string AuthorityUrl
        => LocalEndpointProvider.FromEnvironment()?.BaseUrl.ToString().TrimEnd('/') ?? "https://login.insurer.example";

    public const string ClientId = "mobile-app";

    /// <summary>
    /// offline_access asks for the refresh token that RefreshIfNecessary relies on.
    /// </summary>
    public const string Scope = "openid profile email offline_access";

    /// <summary>
    /// The scheme and host the app's callback activity listens on.
    /// </summary>
    public const string RedirectUri = "com.weldaren://auth";

    public const string PostLogoutRedirectUri = "com.weldaren://auth";
}
