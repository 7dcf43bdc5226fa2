/*
 * Decorates another authentication service to keep the analytics user id in step with the
 * signed-in user. The id is set from the sub claim after a successful sign-in, or after a load
 * that found a result. It is set to null after a clear or a successful sign-out. Each update runs
 * after the inner call completes.
 */
using ZenvaRen.Core.Analytics;

namespace ZenvaRen.Core.Authentication;

/// <summary>
/// Tells analytics who is signed in: the user's identifier after a sign-in or a load, none after a
/// sign-out or a clear.
/// </summary>
public class UserProfileTrackingAuthenticationService : IAuthenticationService
{
    private readonly IAuthenticationService inner;
    private readonly IAnalyticsService analyticsService;

    public UserProfileTrackingAuthenticationService(IAuthenticationService inner, IAnalyticsService analyticsService)
    {
        this.inner = inner;
        this.analyticsService = analyticsService;
    }

    public AuthenticationResult GetAuthenticationResult() => inner.GetAuthenticationResult();

    public async Task LoadPreviousAuthenticationResult()
    {
        await inner.LoadPreviousAuthenticationResult();
        // The load returns nothing, so the result is read back from the inner service; with nobody
        // stored the id is left unchanged.
        if (inner.GetAuthenticationResult() is { } result)
        {
            analyticsService.SetUserId(result.GetNameIdentifier());
        }
    }

    public async Task ClearAuthenticationResult()
    {
        await inner.ClearAuthenticationResult();
        analyticsService.SetUserId(null);
    }

    public Task<AuthenticationResult> RefreshIfNecessary() => inner.RefreshIfNecessary();

    public async Task<AuthenticationResult> Authenticate()
    {
        var result = await inner.Authenticate();
        if (result != null && string.IsNullOrEmpty(result.Error))
        {
            analyticsService.SetUserId(result.GetNameIdentifier());
        }
        return result;
    }

    public async Task<SignOutResult> Signout()
    {
        var result = await inner.Signout();
        // A failed sign-out leaves the id unchanged.
        if (string.IsNullOrEmpty(result.Error))
        {
            analyticsService.SetUserId(null);
        }
        return result;
    }
}
