/*
 * Builds the application shell. The constructor sets up the core container and shows a splash page
 * inside a navigation page. On start, the app waits for two things: the splash page to finish, and
 * an authentication refresh that slips a BottomNavigationPage under the splash page. It then may
 * show onboarding modally and pops the splash page. Sleep and resume send lifecycle pulses and
 * raise disappearing or appearing by hand on the topmost BaseContentPage, because OnStart turns
 * off Android's automatic page events.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ZenvaRen.Api.SDK.Braze;
using ZenvaRen.Api.SDK.Common;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.Notifications;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.Braze;
using ZenvaRen.Core.Services.FeatureProvider;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Onboarding;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Pages;
using ZenvaRen.Mobile.Pages.Onboarding;
using ZenvaRen.Mobile.Platforms.Android;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific.AppCompat;
using Microsoft.Maui.Controls.Xaml;
using Page = Microsoft.Maui.Controls.Page;
using Application = Microsoft.Maui.Controls.Application;
using NavigationPage = Microsoft.Maui.Controls.NavigationPage;

namespace ZenvaRen.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// Kept as a field so AttemptAuthenticationRefreshAndLoadUI can insert the
        /// BottomNavigationPage directly beneath it.
        /// </summary>
        Page splashScreenPage;
        private Core.App coreApp = new Core.App();
        public App()
        {
            // This must run first, because every later Container.Current.Resolve call, including
            // ResolvePersistenceSingletons, depends on these registrations.
            coreApp.Initialize(new Registration().Register,
                new AndroidRegistration().Register);

            // The resolved instances are discarded; the calls only make the container create these
            // services before any page exists.
            ResolvePersistenceSingletons();
            InitializeComponent();

            splashScreenPage = new SplashScreenPage();
            var navPage = new NavigationPage(splashScreenPage);
            NavigationPage.SetHasNavigationBar(splashScreenPage, false);
            MainPage = navPage;
        }
        
        public static BottomNavigationPage RootPage
        {
            // Until the BottomNavigationPage is inserted, entry 0 is the splash page, so the `as`
            // cast returns null.
            get => Instance.MainPage.Navigation.NavigationStack[0] as BottomNavigationPage;
        }

        public static App Instance => (App)Current;

        /// <summary>
        /// Opens the item's page in the embedded browser.
        /// </summary>
        public static Task NavigateInAppBrowserAsync(Core.Models.WebAboutItem item) => Instance.MainPage.Navigation.OpenUrl(item);

        /// <summary>
        /// Returns the first dotted three-number group, for example "2.14.3 (512)" gives "2.14.3".
        /// Input without such a group, like "2.14", is returned unchanged.
        /// </summary>
        public static string AppVersion(string appVersion)
        {
            Regex regex = new Regex(@"(\d+\.\d+\.\d+)");
            Match match = regex.Match(appVersion);

            if (match.Success)
            {
                return match.Value;
            }

            return appVersion;
        }

        protected override void OnStart()
        {
            InitializeAnalytics();
            UpdateNotificationPermission();

            // This is not awaited, so startup goes on while features initialize.
            Container.Current.Resolve<IFeatureProvider>().InitializeAsync();

            // With the automatic pause and resume events off, OnSleep and OnResume raise them on
            // the topmost page themselves.
            On<Microsoft.Maui.Controls.PlatformConfiguration.Android>().SendDisappearingEventOnPause(false).SendAppearingEventOnResume(false);

            var authenticationService = Container.Current.Resolve<IAuthenticationService>();

            var splashScreenCompletedObervable = SplashScreenPage.OnSplashScreenFinished
                .Take(1);
            var authenticationRefreshAndLoadUI = AttemptAuthenticationRefreshAndLoadUI(authenticationService)
                .ToObservable();

            // CombineLatest emits only once both sources have produced a value, so navigation
            // waits for the splash page and for authentication. Take(1) makes the callback run
            // once, and ObserveOn marshals it to the context captured here on the UI thread.
            Observable.CombineLatest(new[] { splashScreenCompletedObervable, authenticationRefreshAndLoadUI })
                .Take(1)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(async (_) =>
                {
                    var onboardingService = Container.Current.Resolve<IOnboardingService>();

                    if (onboardingService.ShouldShowOnboarding())
                    {
                        // Selects the policies tab underneath the modal that follows, so it is
                        // showing when onboarding is dismissed.
                        await RootPage.GoToMyPolicies();

                        // If needed, add Auth Page before Onboarding Page
                        if (!authenticationService.HasUnexpiredAuthenticationResult())
                        {
                            var loginPage = new LoginBasedPage(false, Container.Current.Resolve<BaseAuthenticationPageViewModel>(), false);
                            await MainPage.Navigation.PushModalAsync(new NavigationPage(loginPage), animated: false);
                            
                            // This assumes the navigation page just pushed is the only modal.
                            // Placing onboarding below the login page means login shows first, and
                            // closing it reveals onboarding.
                            var authModalStack = MainPage.Navigation.ModalStack[0];
                            
                            authModalStack.Navigation.InsertPageBefore(new OnboardingPage(), loginPage);
                        }
                        else
                        {
                            await MainPage.Navigation.PushModalAsync(new NavigationPage(new OnboardingPage()), animated: false);
                        }
                        
                        // Only the first completion is handled; OnboardingComplete picks the tab
                        // and closes the modals.
                        onboardingService.OnboardingComplete
                            .Take(1)
                            .ObserveOn(SynchronizationContext.Current)
                            .Subscribe(OnboardingComplete);
                    }

                    // Runs in both branches and removes the splash page, leaving the
                    // BottomNavigationPage as the navigation root; this call is not awaited.
                    MainPage.Navigation.PopAsync(animated: false);
                });
            
            Container.Current.Resolve<AppLifecycleActivityService>().PulseOnAppStartSubject();
        }

        protected void InitializeAnalytics()
        {
            var analyticsProvider = Container.Current.Resolve<IAnalyticsProvider>();

            if(analyticsProvider is not null)
                analyticsProvider.Initialize();
        }

        protected override void OnSleep()
        {
            Container.Current.Resolve<AppLifecycleActivityService>().PulseOnAppSleepSubject();
            
            var topMostPage = NavigationExtensions.GetTopMostPage();
            if (topMostPage is BaseContentPage basePage)
            {
                basePage.SendDisappearing();
            }
        }

        /// <summary>
        /// Checks permission, authentication, features and vehicle data before the resume pulse and
        /// the manual appearing event.
        /// </summary>
        protected override void OnResume()
        {
            UpdateNotificationPermission();
            
            Container.Current.Resolve<IAuthenticationService>().RefreshIfNecessary();
            Container.Current.Resolve<IFeatureProvider>().ReloadAsync();
            Container.Current.Resolve<IImportantVehicleDatesService>().RefreshGarageVehicles();
            
            Container.Current.Resolve<AppLifecycleActivityService>().PulseOnAppResumeSubject();
            
            var topMostPage = NavigationExtensions.GetTopMostPage();
            if (topMostPage is BaseContentPage basePage)
            {
                basePage.SendAppearing();
            }
        }

        /// <summary>
        /// Returns Unit so the task can become an observable and be combined with the splash signal
        /// in OnStart.
        /// </summary>
        private async Task<Unit> AttemptAuthenticationRefreshAndLoadUI(IAuthenticationService authenticationService)
        {
            await authenticationService.LoadPreviousAuthenticationResult();

            // The empty continuation completes whatever the refresh outcome was. A failed or
            // timed-out refresh therefore still lets the UI load.
            await authenticationService.RefreshIfNecessary().
                TimeoutAfter(TimeSpan.FromSeconds(3))
                .ContinueWith(_ => { });

            // The insertion is posted to the main thread because the method may resume off the UI
            // thread after the awaits.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                MainPage.Navigation.InsertPageBefore(new BottomNavigationPage(), splashScreenPage);
                NavigationPage.SetHasNavigationBar(MainPage.Navigation.NavigationStack[0], false);
            });
            
            // The token request is not awaited, so the Unit result returns before it answers.
            Container.Current.Resolve<IBrazeAuthService>()
                .GetAuthToken()
                .Subscribe(async (ApiResponse<BrazeTokenResponse, ApiErrorResponse> response) => {
                    var authResult = authenticationService.GetAuthenticationResult();
        
                    // The user is switched only when a token arrived without error and an
                    // authentication result exists.
                    if (response.Response is not null && response.Error == null && authResult != null)
                    {
                        Container.Current.Resolve<IBrazeUserService>()
                            .ChangeToCurrentUser(authResult.GetNameIdentifier(), response.Response.Token);
                    }
                });        

            return Unit.Default;
        }

        /// <summary>
        /// Leaving onboarding without adding products sends the user to the Home tab; in either
        /// case all modals are closed.
        /// </summary>
        private async void OnboardingComplete(OnboardingOptions onboardingOptions)
        {
            if (!onboardingOptions.DidAddProducts)
            {
               RootPage?.GoToTab(Core.Navigation.Tab.Home);
            }

            await MainPage.Navigation.UnwindModalStackToRoot(animated: true);
        }

        void ResolvePersistenceSingletons()
        {
            Container.Current.Resolve<NotificationSyncService>();
            Container.Current.Resolve<MyProductsMigrationService>();
            Container.Current.Resolve<QuickQuoteMigrationService>();
            Container.Current.Resolve<ExcessVehicleResearcherDeletionService>();
            Container.Current.Resolve<OrphanedVehicleDeletionService>();
        }

        private void UpdateNotificationPermission()
        {
            Container.Current.Resolve<IPermissionManager>().CheckSystemNotificationPermission();
        }
    }
}
