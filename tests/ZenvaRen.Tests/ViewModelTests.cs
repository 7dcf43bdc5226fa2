/*
 * Tests the core view models against fakes. TokenlessAuthentication scripts sign-in and sign-out
 * outcomes, MemoryFiles backs the repositories, and Settings.Of supplies the app configuration.
 * Device implements the permission, notification, settings, version, user, feature and factory
 * interfaces at once. Each test subscribes to the observables a view model raises for navigation
 * and dialogs, drives its commands, and checks the order of those signals, the stored data and the
 * configuration values written. Fields are fresh in each test, since xUnit builds a new class
 * instance per test.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.Braze;
using ZenvaRen.Core.Services.FeatureProvider;
using ZenvaRen.Core.Services.Repositories;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.ViewModels.Onboarding;
using ZenvaRen.Core.ViewModels.Onboarding.OnboardingProductCardViewModels;
using ZenvaRen.Core.ViewModels.Polling;
using ZenvaRen.Core.ViewModels.Polling.PollingResponses;
using ZenvaRen.Core.ViewModels.Settings;
using ZenvaRen.Core.Web;
using Xunit;

namespace ZenvaRen.Tests;

public class SignInViewModelTests
{
    private readonly TokenlessAuthentication authentication = new();
    private readonly List<string> seen = new();

    private BaseAuthenticationPageViewModel ViewModel()
    {
        var viewModel = new BaseAuthenticationPageViewModel(authentication);
        // Each signal is recorded as text so a test can assert the exact order in which the view
        // model raised them.
        viewModel.ShouldHandleLogin.Subscribe(_ => seen.Add("signed in"));
        viewModel.DisplayLoadingPage.Subscribe(show => seen.Add(show ? "loading" : "loaded"));
        viewModel.ShouldShowError.Subscribe(item => seen.Add("error " + item.Url));
        return viewModel;
    }

    [Fact]
    public void SignInCallsTheServiceAndHandsOverToThePage()
    {
        authentication.Next = TokenlessAuthentication.Result("token", 30);

        ViewModel().LoginCommand.Execute();

        Assert.Equal(1, authentication.SignIns);
        Assert.Equal(["loading", "signed in"], seen);
    }

    [Fact]
    public void ACancelledSignInOnlyHidesTheLoadingPageButAFailedOneOffersHelp()
    {
        authentication.Next = new AuthenticationResult(AuthErrorMessages.Canceled, null);
        ViewModel().LoginCommand.Execute();
        // A cancelled sign-in only hides the loading page and raises no error.
        Assert.Equal(["loading", "loaded"], seen);

        seen.Clear();
        authentication.Next = new AuthenticationResult(AuthErrorMessages.InternetConnectivityError, null);
        // A connectivity failure on the create-account path also hides loading, then raises an
        // error that offers the help page.
        ViewModel().CreateAccountCommand.Execute();
        Assert.Equal(["loading", "loaded", "error https://comparesite.example/help/contact-us"], seen);
    }

    [Fact]
    public void AnAuthenticatedPageAsksForTheLandingPageWhenNobodyIsSignedIn()
    {
        var viewModel = ViewModel();
        var landing = 0;
        viewModel.ShowLandingPage.Subscribe(_ => landing++);

        // Activating with nobody signed in asks for the landing page once. After Dispose,
        // activating again with a signed-in result now available is expected not to ask again.
        viewModel.Activate();
        viewModel.Dispose();
        authentication.GetAuthenticationResultDelegate = () => TokenlessAuthentication.Result("token", 30);
        viewModel.Activate();

        Assert.Equal(1, landing);
    }
}

/// <summary>The device and platform services the view models use, as plain fakes.</summary>
internal class Device : IPermissionManager, INotificationRuntime, IOpenSystemAppSettingsService, IAppVersionProvider, IBrazeUserService,
    IUserRepository, IFeatureProvider, IFactory<ProductBaseViewModel, Policy>
{
    /// <summary>
    /// Starts Denied, and as a BehaviorSubject it replays the current status to each new
    /// subscriber. HasNotificationsPermission is true only when the status is Authorized.
    /// </summary>
    public readonly BehaviorSubject<AuthorizationStatus> Permission = new(AuthorizationStatus.Denied);
    /// <summary>
    /// Counters the tests read to see how often the view models called into the device.
    /// </summary>
    public int Updates, SettingsOpened, BrazeSignOuts;
    public IObservable<AuthorizationStatus> NotificationPermissionChanged => Permission;
    public bool HasNotificationsPermission => Permission.Value == AuthorizationStatus.Authorized;
    public Task<AuthorizationStatus> GetNotificationsPermission() => Task.FromResult(Permission.Value);
    public Task<bool> RequestNotificationsPermission() => Task.FromResult(HasNotificationsPermission);
    public void CheckSystemNotificationPermission() { }
    public void UpdateAll() => Updates++;
    public void OpenSystemAppSettings() => SettingsOpened++;
    public string AppVersion => "4.2.1";
    public void ChangeToCurrentUser(string userId, string token) { }
    public void RefreshCurrentUsersToken(string token) { }
    public void SignCurrentUserOut() => BrazeSignOuts++;
    /// <summary>
    /// The dashboard's welcome title is built from this first name.
    /// </summary>
    public User GetCurrent() => new() { FirstName = "Alex" };
    public void UpdateCurrent(User user) { }
    public FeatureFlag<bool> CarFinanceEnabled { get; } = new(true);
    public FeatureFlag<bool> UpdateAppEntireApp { get; } = new(false);
    public Task InitializeAsync() => Task.CompletedTask;
    public Task ReloadAsync() => Task.CompletedTask;
    public ProductBaseViewModel Create(Policy param) => null;
}

public class DashboardViewModelTests
{
    [Fact]
    public async Task RemindersComeFromStoredProductsAndVehiclesUrgentOnesFirstAndProductsWithoutDatesLast()
    {
        var files = new MemoryFiles();
        var policies = new PolicyRepository(files, "policies.json");
        var vehicles = new TextFileServiceRepository<Vehicle>(files, "GarageVehicles", 50, v => v.Registration, false);
        var quotes = new TextFileServiceRepository<TopThreeCarQuickQuotes>(files, "quotes.json", 5, q => q.InstanceId, true);
        var device = new Device();
        var services = new WebAboutItemService();
        var dashboard = new DashboardViewModel(policies, vehicles, quotes,
            new DueDateReminderFactory(vehicles, quotes, device, new TokenlessAuthentication(), services), device, new RecordingAnalytics(), services);
        // Activated before any data exists, so the state starts as no reminders added.
        dashboard.Activate();
        Assert.Equal(DashboardProductState.NoRemindersAdded, dashboard.DashboardProductState);

        // The MOT is due in 100 days and the tax in 5. Of the policies below, the car one expired
        // 2 days ago, the home one ends in 200 days and the energy one has no date.
        await vehicles.Add(new Vehicle { Registration = "AB12CDE", MotExpiryDate = DateTime.Today.AddDays(100), TaxDueDate = DateTime.Today.AddDays(5) });
        await policies.Add(new Policy { Id = "1", PolicyType = PolicyType.Car, Registration = "AB12CDE", ExpiryDate = DateTime.Today.AddDays(-2) });
        await policies.Add(new Policy { Id = "2", PolicyType = PolicyType.Home, Provider = "Homesafe", ExpiryDate = DateTime.Today.AddDays(200) });
        await policies.Add(new Policy { Id = "3", PolicyType = PolicyType.Energy });

        // The expected order is the expired car policy, then the tax due in 5 days at High
        // urgency, then the dateless energy product last. The MOT and home reminders further out
        // are expected to be absent.
        Assert.Equal(new[] { (DueDateReminderType.ComprehensiveCar, Urgency.CarExpired, "AB12CDE"), (DueDateReminderType.Car_VED, Urgency.High, "AB12CDE"),
                (DueDateReminderType.EnergySupplier, Urgency.Loading, null) },
            dashboard.SortedReminders.Select(r => (r.Type, r.Urgency, r.Value)));
        Assert.True(dashboard.SortedReminders.First().IsExpired);
        Assert.All(dashboard.SortedReminders, r => Assert.True(r.IsActive));
        Assert.Equal(DashboardProductState.UrgentRemindersOnly, dashboard.DashboardProductState);
        // Exactly one more-ways-to-save card is expected, and it is for broadband.
        Assert.Equal(PolicyType.Broadband, dashboard.MoreWaysToSaveCards.Single().PolicyType);
        Assert.Equal("Hi Alex", dashboard.WelcomeTitle);
    }
}

public class SettingsViewModelTests
{
    private readonly IAppConfig config = Settings.Of<IAppConfig>();
    private readonly Device device = new();
    private readonly TokenlessAuthentication authentication = new();

    private SettingsViewModel ViewModel() => new(authentication, config, device, device, device, device, device);

    [Fact]
    public void AToggleWritesTheAppConfigAndWithoutPermissionOffersTheSystemSettingsOrGoesBackOff()
    {
        var settings = ViewModel();
        var asked = 0;
        settings.ShouldAskForNavigationToSystemNotifications.Subscribe(_ => asked++);
        var reminders = settings.TogglableSettingsOptions.First();

        // Permission is Denied, so turning reminders on writes both config flags, updates once,
        // and asks once to open the system notification settings.
        reminders.Tap.Execute(null);
        Assert.True(config.RemindersNotificationsAllowed && config.AllNotificationsAllowed && reminders.IsToggled);
        Assert.Equal((1, 1), (device.Updates, asked));

        // Dismissing that prompt turns the toggle and its config flag back off.
        settings.SystemNotificationsDialogDismissedCommand.Execute(null);
        Assert.False(config.RemindersNotificationsAllowed || reminders.IsToggled);

        reminders.Tap.Execute(null);
        // Accepting the prompt instead opens the system settings and leaves reminders allowed.
        settings.NavigateToSystemNotificationsCommand.Execute(null);
        Assert.Equal((1, true), (device.SettingsOpened, config.RemindersNotificationsAllowed));
    }

    [Fact]
    public void SignOutEndsTheSessionOnlyWhenTheServiceSignedOut()
    {
        var settings = ViewModel();
        var outcome = new List<string>();
        settings.SignOut.Subscribe(_ => outcome.Add("signed out"));
        settings.UnableToSignOut.Subscribe(_ => outcome.Add("unable"));

        // Three attempts are made. A connectivity error reports unable and a cancelled one raises
        // nothing. A clean one signs out and calls SignCurrentUserOut on the device exactly once.
        authentication.SignOutError = AuthErrorMessages.InternetConnectivityError;
        settings.SignoutCommand.Execute(null);
        authentication.SignOutError = AuthErrorMessages.Canceled;
        settings.SignoutCommand.Execute(null);
        authentication.SignOutError = null;
        settings.SignoutCommand.Execute(null);

        Assert.Equal(["unable", "signed out"], outcome);
        Assert.Equal(1, device.BrazeSignOuts);
    }
}

public class OnboardingViewModelTests
{
    [Fact]
    public void TheStepsEndInAddingProductsAndFinishingThatCompletesOnboarding()
    {
        var config = Settings.Of<IAppConfig>();
        var device = new Device();
        var onboarding = new OnboardingService(config, device);
        var viewModel = new OnboardingViewModel(onboarding, config, device, device);
        OnboardingOptions completed = null;
        onboarding.OnboardingComplete.Subscribe(options => completed = options);
        Action<bool> finished = null;
        viewModel.ShouldShowAddProductsPage.Subscribe(action => finished = action);

        Assert.True(viewModel.FirstPositionReached);
        // Steps forward until Next can no longer execute, which is expected to land on the final
        // let's-get-started item.
        while (viewModel.NextCommand.CanExecute(null))
        {
            viewModel.NextCommand.Execute();
        }
        var last = Assert.IsType<LetsGetStartedOnboardingItemViewModel>(viewModel.Items.Cast<object>().ElementAt(viewModel.Position));
        Assert.True(viewModel.LastPositionReached);
        Assert.True(onboarding.ShouldShowOnboarding());

        // Finishing raises the add-products request, and invoking its callback with true stands
        // for the user having added products, which completes onboarding.
        last.FinishedCommand.Execute();
        finished(true);

        Assert.True(completed.DidAddProducts);
        Assert.False(onboarding.ShouldShowOnboarding());
    }

    /// <summary>
    /// One object serves as both factory and monitorable: it records every payload asked for and
    /// never emits a result, progress or message.
    /// </summary>
    private class Lookup : IMonitorableFactory<string, Vehicle>, IMonitorable<Vehicle>
    {
        public readonly List<string> Looked = new();
        public IObservable<Vehicle> Result => Observable.Empty<Vehicle>();
        public IObservable<double> Progress => Observable.Empty<double>();
        public IObservable<string> Message => Observable.Empty<string>();
        public IMonitorable<Vehicle> GetOrCreate(string payload) { Looked.Add(payload); return this; }
    }

    [Fact]
    public async Task EachQuoteIsAskedAboutAndTheAcceptedOnesAreStoredWithTheirVehicleLookedUp()
    {
        var policies = new PolicyRepository(new MemoryFiles(), "policies.json");
        var lookup = new Lookup();
        var viewModel = new AddOnboardingProductViewModel([
            new() { PolicyType = PolicyType.Car, Registration = "AB12CDE", HasQuote = true },
            new() { PolicyType = PolicyType.Home, HasQuote = true },
            new() { PolicyType = PolicyType.Pet, HasQuote = true }], policies, lookup);
        OnboardingProductsResult result = null;
        viewModel.ShouldShowAddProductsPage.Subscribe(r => result = r);
        // Each monitorable the view model asks to run is completed at once, so storing proceeds
        // without waiting for a lookup.
        viewModel.ShouldPerformMonitorable.Subscribe(parameters => parameters.OnComplete());

        // The answers are yes to the car quote and no to the home one, so the third step shows the
        // pet card, which is then accepted.
        viewModel.YesCommand.Execute();
        viewModel.NoCommand.Execute();
        Assert.Equal((3, PolicyType.Pet), (viewModel.CurrentStep, viewModel.CurrentProductCard.PolicyType));
        viewModel.YesCommand.Execute();

        // Only the accepted car's registration was looked up; the home card was declined and the
        // pet card has no registration.
        Assert.Equal(["AB12CDE"], lookup.Looked);
        Assert.False(result.UserSkippedRemainingProducts);
        Assert.True(await result.CreatePoliciesFunction());
        // Running CreatePoliciesFunction is expected to succeed and leave the pet policy, then the
        // car policy, in the repository.
        Assert.Equal(new[] { (PolicyType.Pet, null), (PolicyType.Car, "AB12CDE") }, policies.GetAll().Select(p => (p.PolicyType, p.Registration)));
    }
}

public class PollingQuestionTests
{
    [Fact]
    public void QuestionsAreChosenFromTheSettingsAndAskedOneAfterAnother()
    {
        var config = Settings.Of<IAppConfig>();
        var device = new Device();
        var factory = new PollingQuestionViewModelFactory(config, device, device, new CarFinanceQuestionViewModel(null, null, null));
        var asked = new List<PollingQuestionBaseViewModel>();
        var done = false;

        new PollingQuestionRequestPayload<string>("request", factory.Create(new PollingQuestionParameters(PolicyType.Car, "AB12CDE")))
            .PollingQuestionBaseViewModelObservable.Subscribe(asked.Add, () => done = true);
        // Only the auto-renewal question is asked at first; the next one appears after it is
        // answered.
        var renewal = Assert.IsType<AutoRenewalQuestionV3ViewModel>(Assert.Single(asked));
        renewal.PrimaryCommand.Execute();
        // Accepting it shows the tick boxes and records in the config both the answer and
        // permission for reminders.
        Assert.True(renewal.ShowTickBoxes && config.HasAnsweredAutoRenewalQuestion && config.RemindersNotificationsAllowed);
        // Declining the MOT question moves on to car finance, and the sequence stays open after
        // that.
        asked[1].SecondaryCommand.Execute();

        Assert.Equal(new[] { typeof(AutoRenewalQuestionV3ViewModel), typeof(MotQuestionViewModel), typeof(CarFinanceQuestionViewModel) },
            asked.Select(q => q.GetType()));
        Assert.False(done);
        // For a home policy, the last value the factory's observable yields is an empty set of
        // questions.
        Assert.Empty(factory.Create(new PollingQuestionParameters(PolicyType.Home)).Wait());
    }
}
