/*
 * Tests for the authentication decorators, the analytics fan-out and the endpoint setting.
 * TokenlessAuthentication keeps no result itself: it reads the current one through
 * GetAuthenticationResultDelegate, which the decorator under test sets, and answers every sign-in
 * with Next. Storage holds the secure items in one dictionary per test, and each call to Caching
 * builds a new decorator over it, so assertions show what survived in storage.
 * EndpointSettingTests build the real container through App.Initialize and resolve from
 * Container.Current.
 */
using System.Reactive;
using System.Reactive.Linq;
using Autofac;
using ZenvaRen.Api.SDK.EndpointProviders;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Api.SDK.MobileBFF.User;
using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Config;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Services;
using Xunit;

namespace ZenvaRen.Tests;

/// <summary>Keeps no tokens and reads them through the delegate, as the app's OIDC service does; every sign-in yields Next.</summary>
internal class TokenlessAuthentication : IAuthenticationService
{
    /// <summary>
    /// Next is what the next sign-in or refresh returns; SeenAtSignIn and SignIns record what the
    /// decorator exposed and how often it signed in; a non-null SignOutError makes sign-out fail.
    /// </summary>
    public AuthenticationResult Next;
    public AuthenticationResult SeenAtSignIn;
    public int SignIns;
    public string SignOutError;

    public Func<AuthenticationResult> GetAuthenticationResultDelegate { get; set; }
    /// <summary>
    /// Null until a decorator installs the delegate.
    /// </summary>
    public AuthenticationResult GetAuthenticationResult() => GetAuthenticationResultDelegate?.Invoke();
    public Task LoadPreviousAuthenticationResult() => Task.CompletedTask;
    public Task ClearAuthenticationResult() => Task.CompletedTask;
    public Task<AuthenticationResult> RefreshIfNecessary() => Task.FromResult(GetAuthenticationResult() ?? Next);
    public Task<SignOutResult> Signout() => Task.FromResult(new SignOutResult(SignOutError));

    public Task<AuthenticationResult> Authenticate()
    {
        SignIns++;
        // Captures what the decorator offered at the moment it delegated the sign-in, such as an
        // expired stored result.
        SeenAtSignIn = GetAuthenticationResult();
        return Task.FromResult(Next);
    }

    /// <summary>
    /// The "sub" claim "user-1" is what the analytics test expects as the user ID; a negative
    /// minutesLeft gives a result that has already expired.
    /// </summary>
    public static AuthenticationResult Result(string accessToken, int minutesLeft) => new(new() { ["sub"] = "user-1" }, "id-token",
        accessToken, "refresh-token", DateTimeOffset.UtcNow.AddMinutes(minutesLeft), DateTimeOffset.UtcNow);
}

public class AuthenticationDecoratorTests
{
    private class Storage : ISecureStorageService
    {
        public readonly Dictionary<string, string> Items = new();
        public Task<string> GetAsync(string key) => Task.FromResult(Items.GetValueOrDefault(key));
        public Task SetAsync(string key, string itemToSave) => Task.FromResult(Items[key] = itemToSave);
    }

    private readonly Storage storage = new();
    private readonly TokenlessAuthentication oidc = new();

    /// <summary>A fresh caching service over the shared storage, with what the storage holds loaded.</summary>
    private async Task<SecureStorageCachingAuthenticationService> Caching()
    {
        // An AnalyticsService with no providers, so tracking calls go nowhere.
        var caching = new SecureStorageCachingAuthenticationService(oidc, storage, new AnalyticsService([]));
        await caching.LoadPreviousAuthenticationResult();
        return caching;
    }

    private async Task SignInAs(string accessToken, int minutesLeft)
    {
        oidc.Next = TokenlessAuthentication.Result(accessToken, minutesLeft);
        await (await Caching()).Authenticate();
        // Resets the counter so later assertions count only the sign-ins made by the test itself.
        oidc.SignIns = 0;
    }

    [Fact]
    public async Task StoredUnexpiredSignInIsReturnedWithoutSigningInAgain()
    {
        await SignInAs("first", 30);

        // A new decorator loads the stored unexpired result and is expected to return it without
        // calling the inner service.
        var result = await (await Caching()).Authenticate();

        Assert.Equal("first", result.AccessToken);
        Assert.Equal(0, oidc.SignIns);
    }

    [Fact]
    public async Task ExpiredSignInIsHandedToTheInnerServiceAndItsRefreshIsStored()
    {
        await SignInAs("expired", -1);
        oidc.Next = TokenlessAuthentication.Result("refreshed", 30);

        var result = await (await Caching()).Authenticate();

        // The inner service saw the expired stored result through the delegate, and the refreshed
        // result it returned was written back to storage, as a further new decorator shows.
        Assert.Equal("expired", oidc.SeenAtSignIn.AccessToken);
        Assert.Equal("refreshed", result.AccessToken);
        Assert.Equal("refreshed", (await Caching()).GetAuthenticationResult().AccessToken);
    }

    [Fact]
    public async Task SignOutClearsTheStoreButAFailedOneKeepsIt()
    {
        await SignInAs("token", 30);
        // A cancelled sign-out must leave the stored result in place; only the successful one
        // below clears it.
        oidc.SignOutError = "UserCancel";
        await (await Caching()).Signout();
        Assert.True((await Caching()).HasUnexpiredAuthenticationResult());

        oidc.SignOutError = null;
        await (await Caching()).Signout();

        Assert.Null((await Caching()).GetAuthenticationResult());
    }

    private class Users : IUserRepository
    {
        public User Current = new();
        /// <summary>
        /// Returns a clone, so the service's changes reach Current only through UpdateCurrent.
        /// </summary>
        public User GetCurrent() => (User)Current.Clone();
        public void UpdateCurrent(User user) => Current = user;
    }

    /// <summary>
    /// Acts as both the factory and the monitorable: GetOrCreate returns itself, Result replays the
    /// given observable, and Progress and Message never emit.
    /// </summary>
    private class Lookup(IObservable<UserProfileLookupResponse> result)
        : IMonitorableFactory<Unit, UserProfileLookupResponse>, IMonitorable<UserProfileLookupResponse>
    {
        public IObservable<UserProfileLookupResponse> Result => result;
        public IObservable<double> Progress => Observable.Never<double>();
        public IObservable<string> Message => Observable.Never<string>();
        public IMonitorable<UserProfileLookupResponse> GetOrCreate(Unit payload) => this;
    }

    [Fact]
    public async Task SignInCopiesTheLookedUpProfileIntoTheUser()
    {
        var users = new Users();
        oidc.Next = TokenlessAuthentication.Result("token", 30);
        var profile = new UserProfileLookupResponse { Me = new UserProfile { Email = "alex@example.com", DisplayName = "Alex" } };

        await new UserProfileAuthenticationService(oidc, new AnalyticsService([]), users, new Lookup(Observable.Return(profile))).Authenticate();

        // The profile's DisplayName is expected to land in the user's FirstName.
        Assert.Equal(("alex@example.com", "Alex"), (users.Current.Email, users.Current.FirstName));
    }

    [Fact]
    public async Task AnalyticsLearnsWhoSignedInAndForgetsOnSignOut()
    {
        var analytics = new RecordingAnalytics();
        var tracking = new UserProfileTrackingAuthenticationService(oidc, analytics);
        oidc.Next = TokenlessAuthentication.Result("token", 30);

        await tracking.Authenticate();
        await tracking.Signout();

        // Sign-in sets the ID from the "sub" claim and sign-out sets it to null.
        Assert.Equal(new[] { "user-1", null }, analytics.UserIds);
    }
}

/// <summary>
/// Records user IDs and tracked events and ignores every other call.
/// </summary>
internal class RecordingAnalytics : IAnalyticsService
{
    public readonly List<string> UserIds = new();
    public readonly List<(string Name, IDictionary<string, object> Properties)> Events = new();

    public void SetUserId(string userIdentifier) => UserIds.Add(userIdentifier);
    public void SetUserNotificationPermissions(bool isEnabled) { }
    public void TrackEvent(string eventName, IDictionary<string, object> properties) => Events.Add((eventName, properties));
    public void TrackException(Exception exception) { }
    public void TrackView(string pageName, IDictionary<string, object> properties) { }
}

public class AnalyticsServiceTests
{
    [Fact]
    public void AnErrorReachesEveryProvider()
    {
        var first = new RecordingAnalytics();
        var second = new RecordingAnalytics();

        new AnalyticsService([first, second]).TrackError(TrackingEvents.Errors.LoginErrorType, "no network");

        // Each provider must hold exactly one event of the login error type, and its message
        // property must carry the text.
        Assert.All(new[] { first, second }, provider => Assert.Equal("no network",
            provider.Events.Single(e => e.Name == TrackingEvents.Errors.LoginErrorType).Properties[TrackingEvents.GeneralEventProperties.Message]));
    }
}

/// <summary>
/// Joining this collection keeps these tests from running in parallel with others that replace
/// Container.Current.
/// </summary>
[Collection("Container.Current")]
public class EndpointSettingTests(StandInServersFixture fixture) : IClassFixture<StandInServersFixture>
{
    private class Version : IAppVersionProvider
    {
        public string AppVersion => "1.0.0";
    }

    /// <summary>
    /// Builds the real container and adds a fixed app version and the given authentication service.
    /// </summary>
    private static void Initialize(IAuthenticationService authentication) => new App().Initialize(builder =>
    {
        builder.RegisterType<Version>().As<IAppVersionProvider>();
        builder.RegisterInstance(authentication);
    });

    [Fact]
    public async Task WithTheSettingTheServicesAndSignInUseTheLocalBase()
    {
        // The variable makes the app's endpoints point at the fixture's server; the finally block
        // removes it so later tests get the live providers again.
        Environment.SetEnvironmentVariable(LocalEndpointProvider.EnvironmentVariable, fixture.Url);
        try
        {
            Initialize(new TokenlessAuthentication { Next = TokenlessAuthentication.Result(fixture.AccessToken, 30) });
            var container = Core.Container.Container.Current;

            // The quote and profile calls go through the container's real services to the fixture,
            // and the sign-in authority is expected to be the same base URL.
            Assert.True((await container.Resolve<IQuickQuoteService>().GetVehicleValue("AB12CDE")).Response.VehicleValue > 0);
            Assert.Equal("alex@example.com", (await container.Resolve<IMobileBFFService>().GetUserProfile()).Response.Me.Email);
            Assert.Equal(fixture.Url, AuthenticationConstants.AuthorityUrl);
        }
        finally
        {
            Environment.SetEnvironmentVariable(LocalEndpointProvider.EnvironmentVariable, null);
        }
    }

    [Fact]
    public void WithoutTheSettingTheLiveProvidersStay()
    {
        Initialize(new TokenlessAuthentication());

        Assert.IsType<LiveMobileBFFEndpointProvider>(Core.Container.Container.Current.Resolve<IMobileBFFEndpointProvider>());
        Assert.DoesNotContain("127.0.0.1", AuthenticationConstants.AuthorityUrl);
    }
}
