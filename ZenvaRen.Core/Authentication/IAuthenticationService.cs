namespace ZenvaRen.Core.Authentication;

/// <summary>
/// Sign-in, sign-out and the current tokens. The implementations decorate each other (see the
/// app's registration).
/// </summary>
public interface IAuthenticationService
{
    /// <summary>
    /// Where a service that keeps no tokens itself reads the current result; only the innermost
    /// service uses it, so decorators ignore it.
    /// </summary>
    Func<AuthenticationResult> GetAuthenticationResultDelegate { get => null; set { } }

    /// <summary>
    /// Null when nobody is signed in.
    /// </summary>
    AuthenticationResult GetAuthenticationResult();

    Task LoadPreviousAuthenticationResult();

    Task ClearAuthenticationResult();

    /// <summary>
    /// The refreshed result, or the current one when no refresh is due; null with no result or
    /// on failure.
    /// </summary>
    Task<AuthenticationResult> RefreshIfNecessary();

    Task<AuthenticationResult> Authenticate();

    Task<SignOutResult> Signout();
}
