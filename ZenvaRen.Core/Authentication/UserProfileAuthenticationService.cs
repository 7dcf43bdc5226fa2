/*
 * Decorates another authentication service: every member passes straight through except
 * Authenticate. After a successful result, Authenticate also starts a profile lookup and copies
 * its email and display name into the current user. The lookup is subscribed to, not awaited, so
 * Authenticate returns the inner result at once. A lookup failure is only tracked under
 * UserLookUpError and never changes that result.
 */
using System.Reactive;
using System.Reactive.Linq;
using ZenvaRen.Api.SDK.MobileBFF.User;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Core.Authentication;

/// <summary>
/// After a sign-in, looks up the user's profile and copies the email and display name into the
/// stored user. A failed lookup is only tracked.
/// </summary>
public class UserProfileAuthenticationService : IAuthenticationService
{
    private readonly IAuthenticationService inner;
    private readonly IAnalyticsService analyticsService;
    private readonly IUserRepository userRepository;
    private readonly IMonitorableFactory<Unit, UserProfileLookupResponse> userLookupMonitorableFactory;

    public UserProfileAuthenticationService(IAuthenticationService inner, IAnalyticsService analyticsService,
        IUserRepository userRepository, IMonitorableFactory<Unit, UserProfileLookupResponse> userLookupMonitorableFactory)
    {
        this.inner = inner;
        this.analyticsService = analyticsService;
        this.userRepository = userRepository;
        this.userLookupMonitorableFactory = userLookupMonitorableFactory;
    }

    public AuthenticationResult GetAuthenticationResult() => inner.GetAuthenticationResult();

    public Task LoadPreviousAuthenticationResult() => inner.LoadPreviousAuthenticationResult();

    public Task ClearAuthenticationResult() => inner.ClearAuthenticationResult();

    public Task<AuthenticationResult> RefreshIfNecessary() => inner.RefreshIfNecessary();

    public async Task<AuthenticationResult> Authenticate()
    {
        var result = await inner.Authenticate();
        // Null and error results skip the lookup.
        if (result != null && string.IsNullOrEmpty(result.Error))
        {
            // Take(1) ends the subscription after the first profile; Unit.Default is the key
            // because the lookup takes no input.
            userLookupMonitorableFactory.GetOrCreate(Unit.Default).Result.Take(1).Subscribe(
                userProfile =>
                {
                    // The current user is read when the profile arrives, then written back whole
                    // with only the two fields replaced.
                    var user = userRepository.GetCurrent();
                    user.Email = userProfile.Me.Email;
                    user.FirstName = userProfile.Me.DisplayName;
                    userRepository.UpdateCurrent(user);
                },
                exception => analyticsService.TrackError(TrackingEvents.Errors.UserLookUpError, exception.Message));
        }
        return result;
    }

    public Task<SignOutResult> Signout() => inner.Signout();
}
