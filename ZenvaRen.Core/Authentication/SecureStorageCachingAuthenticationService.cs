using Newtonsoft.Json;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Core.Authentication;

/// <summary>
/// Keeps the current sign-in in memory and in secure storage, and hands it to the inner service,
/// which keeps no tokens itself. Successful results replace the kept one; error results leave it.
/// </summary>
public class SecureStorageCachingAuthenticationService : IAuthenticationService
{
    private const string StorageKey = "AuthenticationResult";

    private readonly IAuthenticationService inner;
    private readonly ISecureStorageService secureStorageService;
    private readonly IAnalyticsService analyticsService;
    private AuthenticationResult authenticationResult;

    public SecureStorageCachingAuthenticationService(IAuthenticationService inner,
        ISecureStorageService secureStorageService, IAnalyticsService analyticsService)
    {
        this.inner = inner;
        this.secureStorageService = secureStorageService;
        this.analyticsService = analyticsService;
        inner.GetAuthenticationResultDelegate = () => authenticationResult;
    }

    public AuthenticationResult GetAuthenticationResult() => authenticationResult;

    /// <summary>
    /// An unreadable stored value is tracked and leaves the user signed out.
    /// </summary>
    public async Task LoadPreviousAuthenticationResult()
    {
        try
        {
            var stored = await secureStorageService.GetAsync(StorageKey);
            authenticationResult = stored == null ? null : JsonConvert.DeserializeObject<AuthenticationResult>(stored);
        }
        catch (Exception exception)
        {
            analyticsService.TrackException(exception);
        }
        await inner.LoadPreviousAuthenticationResult();
    }

    public async Task ClearAuthenticationResult()
    {
        await Store(null);
        await inner.ClearAuthenticationResult();
    }

    public async Task<AuthenticationResult> RefreshIfNecessary() => await Keep(await inner.RefreshIfNecessary());

    /// <summary>
    /// An unexpired result is returned as it is; otherwise the inner service refreshes it or
    /// signs in again.
    /// </summary>
    public async Task<AuthenticationResult> Authenticate()
        => this.HasUnexpiredAuthenticationResult() ? authenticationResult : await Keep(await inner.Authenticate());

    /// <summary>
    /// The kept result is cleared only when the sign-out succeeded.
    /// </summary>
    public async Task<SignOutResult> Signout()
    {
        var result = await inner.Signout();
        if (string.IsNullOrEmpty(result.Error))
        {
            await ClearAuthenticationResult();
        }
        return result;
    }

    private async Task<AuthenticationResult> Keep(AuthenticationResult result)
    {
        if (result != null && string.IsNullOrEmpty(result.Error) && result != authenticationResult)
        {
            await Store(result);
        }
        return result;
    }

    private async Task Store(AuthenticationResult result)
    {
        authenticationResult = result;
        await secureStorageService.SetAsync(StorageKey, JsonConvert.SerializeObject(result));
    }
}
