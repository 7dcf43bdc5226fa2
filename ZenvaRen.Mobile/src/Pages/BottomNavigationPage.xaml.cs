/*
 * Hosts the app's five bottom tabs and routes navigation requests among them. The constructor
 * builds the Dashboard, Reminders, Quotes, Rewards and Settings tabs, each inside its own
 * NavigationPage, and picks logged-in or logged-out roots for Quotes and Rewards. Sign-out and
 * login later swap those roots, and GetTabRootPage finds tabs by root page type so lookups keep
 * working after a swap. Notifications arrive through an Rx subscription opened in OnAppearing.
 * Each one waits for the splash screen observable, then unwinds stacks and selects a tab on the
 * main thread. An update flag from the feature provider drives an update modal, which
 * UpdateModalPushed keeps from being pushed twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenvaRen.Api.SDK.MobileBFF.User;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.Models.QuickQuote.HomeQuickQuote;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Notifications;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.FeatureProvider;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.ErrorPages;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.ViewModels.Quotes;
using ZenvaRen.Core.Web;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Pages.MyProducts;
using ZenvaRen.Mobile.Pages.QuickQuote;
using ZenvaRen.Mobile.Pages.QuickQuote.CarQuickQuote;
using ZenvaRen.Mobile.Pages.QuickQuote.HomeQuickQuote;
using ZenvaRen.Mobile.Pages.Quotes;
using ZenvaRen.Mobile.Pages.Rewards;
using ZenvaRen.Mobile.Pages.Rewards.ErrorPages;
using ZenvaRen.Mobile.Pages.VehicleResearcher;
using Page = Microsoft.Maui.Controls.Page;
using Tab = ZenvaRen.Core.Navigation.Tab;

namespace ZenvaRen.Mobile.Pages
{
    public partial class BottomNavigationPage : TabbedPage
    {
        /// <summary>
        /// One-shot hook run at the end of the constructor with the new page and then cleared, so
        /// it fires for the next page built and not for later instances.
        /// </summary>
        public static Action<BottomNavigationPage> OnInitialisedAction { get; set; }


        private readonly IAuthenticationService authenticationService;
        private readonly IAnalyticsService analyticsService;
        private readonly NotificationService notificationService;
        private readonly WebAboutItemService webAboutItemService;
        private readonly IUserRepository userRepository;
        private readonly IFeatureProvider featureProvider;
        private readonly IMonitorableFactory<Unit, UserProfileLookupResponse> userLookupMonitorableFactory;
        /// <summary>
        /// Pending subscription to the splash-screen signal for the latest notification; it is
        /// replaced on each new notification.
        /// </summary>
        private IDisposable notificationReceivedObservable;

        /// <summary>
        /// Subscription to the whole-app update flag, renewed on every OnAppearing.
        /// </summary>
        private IDisposable updateAppEntireAppDisposable;


        /// <summary>
        /// Resolves each dependency from Container.Current and forwards them to the main
        /// constructor.
        /// </summary>
        public BottomNavigationPage() : this(Container.Current.Resolve<IAuthenticationService>(),
            Container.Current.Resolve<IAnalyticsService>(),
            Container.Current.Resolve<NotificationService>(),
            Container.Current.Resolve<WebAboutItemService>(),
            Container.Current.Resolve<IUserRepository>(),
            Container.Current.Resolve<IFeatureProvider>(),
            Container.Current.Resolve<IMonitorableFactory<Unit, UserProfileLookupResponse>>())
        {

        }

        /// <summary>
        /// Subscriptions that live only while the page is visible: filled in OnAppearing, then
        /// disposed and replaced in OnDisappearing.
        /// </summary>
        CompositeDisposable disposables = new CompositeDisposable();

        /// <summary>
        /// Set once the update modal has been pushed, so later update signals do not stack a second
        /// copy.
        /// </summary>
        public bool UpdateModalPushed { get; set; }

        public BottomNavigationPage(IAuthenticationService authenticationService,
            IAnalyticsService analyticsService,
            NotificationService notificationService,
            WebAboutItemService webAboutItemService,
            IUserRepository userRepository,
            IFeatureProvider featureProvider,
            IMonitorableFactory<Unit, UserProfileLookupResponse> userLookupMonitorableFactory)
        {
            this.userLookupMonitorableFactory = userLookupMonitorableFactory;
            this.featureProvider = featureProvider;
            this.authenticationService = authenticationService;
            this.analyticsService = analyticsService;
            this.notificationService = notificationService;
            this.webAboutItemService = webAboutItemService;
            this.userRepository = userRepository;

            InitializeComponent();

            // Login state is read once here to pick the roots for Quotes and Rewards; later
            // changes go through AdjustRootPagesBasedOnLoginStatus and OnSignOut.
            var isLoggedIn = authenticationService.HasUnexpiredAuthenticationResult();


            // Tabs are added in display order. Each tab wraps its root in a NavigationPage so it
            // keeps its own push stack, and GetTabRootPage relies on these root types.
            Children.Add(new NavigationPage(new DashboardPage())
            {
                Title = Strings.DashboardTab,
                IconImageSource = "icon_dashboard"
            });
            Children.Add(new NavigationPage(new RemindersPage())
            {
                Title = Strings.RemindersTab,
                IconImageSource = "icon_reminders"
            });
            // Logged-in users get the car quotes list and others get the quick quote start page;
            // GetTabRootPage accepts either type for this tab.
            Children.Add(new NavigationPage(isLoggedIn ? new QuotesHomePage(PolicyType.Car, FetchType.Quotes) : new QuickQuotesHomePage())
            {
                Title = Strings.QuotesTab,
                IconImageSource = "icon_quotes"
            });
            // Same split for Rewards: the list page when logged in, the logged-out rewards page
            // otherwise.
            Children.Add(new NavigationPage(isLoggedIn ? new RewardsListPage() : new RewardsPage())
            {
                Title = Strings.RewardsTab,
                IconImageSource = "icon_rewards"
            });

            Children.Add(new NavigationPage(new SettingsPage(false))
            {
                Title = Strings.Settings,
                IconImageSource = "icon_settings"
            });

            // Runs after all tabs exist, so the hook can select tabs or navigate; clearing it
            // makes it single use.
            OnInitialisedAction?.Invoke(this);
            OnInitialisedAction = null;
        }

        /// <summary>
        /// Maps a notification's type, and for redirects its destination page, to a tab or page.
        /// Nothing navigates until SplashScreenPage.OnSplashScreenFinished emits; the work then
        /// runs on the main thread. notificationContent is read only for car finance quotes, where
        /// it is cast to CarFinanceQuote.
        /// </summary>
        public void NotificationReceived(NotificationData notificationData, object notificationContent = null)
        {
            // First track the notification, if relevant
            Task.Run(() => analyticsService.TrackNotification(notificationData));

            // Dropping the previous subscription means that if two notifications arrive before the
            // splash signal, only the second one navigates.
            notificationReceivedObservable?.Dispose();
            notificationReceivedObservable = SplashScreenPage.OnSplashScreenFinished.Subscribe(_ =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // Login state is read when the navigation runs, not when the notification
                    // arrived.
                    var isLoggedIn = authenticationService.HasUnexpiredAuthenticationResult();
                    switch (notificationData.Type)
                    {
                        // Most cases first pop the current tab to its root and unwind open modals,
                        // so the target appears on a clean stack.
                        case NotificationType.Unknown:
                        case NotificationType.MembershipActivated:
                        case NotificationType.CampaignOffer:
                            await CurrentPage.Navigation.PopToRootAsync();
                            await Navigation.UnwindModalStackToRoot(true);
                            GoToTab(Tab.Dashboard);
                            break;
                        // Quote offers depend on login. A logged-in user gets the Quotes tab
                        // opened on this policy type; anyone else lands on the Dashboard. The
                        // cases below repeat this with other policy types; for example,
                        // MTAPetQuote opens quotes for PolicyType.Pet.
                        case NotificationType.MTAInsuranceOffer:
                            await CurrentPage.Navigation.PopToRootAsync();
                            await Navigation.UnwindModalStackToRoot(true);
                            if (isLoggedIn)
                            {
                                GoToLoggedInQuotes(PolicyType.Car);
                            }
                            else
                            {
                                GoToTab(Tab.Dashboard);
                            }

                            break;
                        case NotificationType.MTAPetQuote:
                            await CurrentPage.Navigation.PopToRootAsync();
                            await Navigation.UnwindModalStackToRoot(true);
                            if (isLoggedIn)
                            {
                                GoToLoggedInQuotes(PolicyType.Pet);
                            }
                            else
                            {
                                GoToTab(Tab.Dashboard);
                            }
                            break;
                        case NotificationType.MTAHomeQuote:
                            await CurrentPage.Navigation.PopToRootAsync();
                            await Navigation.UnwindModalStackToRoot(true);
                            if (isLoggedIn)
                            {
                                GoToLoggedInQuotes(PolicyType.Home);
                            }
                            else
                            {
                                GoToTab(Tab.Dashboard);
                            }
                            break;
                        case NotificationType.MTAMoveandInsureQuote:
                            await CurrentPage.Navigation.PopToRootAsync();
                            await Navigation.UnwindModalStackToRoot(true);
                            if (isLoggedIn)
                            {
                                GoToLoggedInQuotes(PolicyType.MoveAndInsure);
                            }
                            else
                            {
                                GoToTab(Tab.Dashboard);
                            }
                            break;
                        case NotificationType.MTAHomeAndAutoQuote:
                            await CurrentPage.Navigation.PopToRootAsync();
                            await Navigation.UnwindModalStackToRoot(true);
                            if (isLoggedIn)
                            {
                                GoToLoggedInQuotes(PolicyType.HomeAndAuto);
                            }
                            else
                            {
                                GoToTab(Tab.Dashboard);
                            }
                            break;
                        case NotificationType.MTAVanQuote:
                            await CurrentPage.Navigation.PopToRootAsync();
                            await Navigation.UnwindModalStackToRoot(true);
                            if (isLoggedIn)
                            {
                                GoToLoggedInQuotes(PolicyType.Van);
                            }
                            else
                            {
                                GoToTab(Tab.Dashboard);
                            }
                            break;
                        // Quick quote prompts all land on the Dashboard, whatever the login state.
                        case NotificationType.MTACarQuickQuote:
                        case NotificationType.MTAHomeQuickQuote:
                        case NotificationType.MTAVanQuickQuote:
                        case NotificationType.MTAPetQuickQuote:
                        case NotificationType.MTABikeQuickQuote:
                            await CurrentPage.Navigation.PopToRootAsync();
                            await Navigation.UnwindModalStackToRoot(true);
                            GoToTab(Tab.Dashboard);
                            break;
                        // Car finance results open as a modal over whatever is showing, with no
                        // unwinding; without content nothing happens.
                        case NotificationType.MTACarFinanceQuote:
                            if (notificationContent != null)
                            {
                                CarFinanceQuote carFinanceQuote = (CarFinanceQuote)notificationContent;
                                if (carFinanceQuote != null)
                                {
                                    await Navigation.PushModalAsync(new NavigationPage(new CarFinanceResultPage(carFinanceQuote)));
                                }
                            }
                            break;
                        case NotificationType.GenericMessage:
                        case NotificationType.PageRedirect:
                            // Redirects with a destination are logged first. None is skipped in
                            // tracking but still leads to the Dashboard below.
                            if (notificationData.DestinationPage != DestinationPage.None)
                            {
                                TrackPushNotificationPageRedirect(notificationData.DestinationPage);
                            }
                            await CurrentPage.Navigation.PopToRootAsync();
                            await Navigation.UnwindModalStackToRoot(true);
                            // Destinations without a case here, such as EvChargingPoints, leave
                            // the user on the current tab after the unwind.
                            switch (notificationData.DestinationPage)
                            {
                                case DestinationPage.Dashboard:
                                case DestinationPage.None:
                                    GoToTab(Tab.Dashboard);
                                    break;
                                case DestinationPage.EnergyGuide:
                                    GoToTools(DestinationPage.EnergyGuide);
                                    break;
                                case DestinationPage.Reminders:
                                    // Reminders goes through GoToMyPolicies, which selects the
                                    // Reminders tab and pops it to root.
                                    await GoToMyPolicies();
                                    break;
                                case DestinationPage.QuickQuote:
                                    GoToTab(Tab.Quotes);
                                    break;
                                case DestinationPage.Rewards:
                                    GoToTab(Tab.Rewards);
                                    break;
                                case DestinationPage.VehicleResearcherHistory:
                                    GoToTools(DestinationPage.VehicleResearcherHistory);
                                    break;
                                case DestinationPage.VehicleResearcherRunningCosts:
                                    GoToTools(DestinationPage.VehicleResearcherRunningCosts);
                                    break;
                                case DestinationPage.PetrolCalculator:
                                    GoToTools(DestinationPage.PetrolCalculator);
                                    break;
                                case DestinationPage.BroadbandCalculator:
                                    GoToTools(DestinationPage.BroadbandCalculator);
                                    break;
                            }
                            break;
                    }
                    // Runs for every notification type, including ones with no case, after the
                    // chosen navigation.
                    CurrentPage.Focus();
                });
            });
        }

        /// <summary>
        /// Selects a tab by finding its NavigationPage; if none matches, the selection stays as it
        /// is.
        /// </summary>
        public void GoToTab(Tab tab)
        {
            var page = GetTabRootPage(tab);

            if (page != null)
            {
                CurrentPage = page;
            }
        }

        /// <summary>
        /// Shows the Quotes tab on a QuotesHomePage for the given policy and fetch type. For
        /// example, GoToLoggedInQuotes(PolicyType.Home) hands a QuotesHomePage(Home, Quotes) to the
        /// Quotes tab's navigation without animation, then selects that tab.
        /// </summary>
        public void GoToLoggedInQuotes(PolicyType tab = PolicyType.Car, FetchType fetchType = FetchType.Quotes)
        {
            var page = GetTabRootPage(Tab.Quotes);
            page.Navigation.PushMultipleAtRootAsync(new QuotesHomePage[] { new QuotesHomePage(tab, fetchType) }, false);
            GoToTab(Tab.Quotes);
        }

        /// <summary>
        /// Shows a car quick quote result as a modal over the current tab, with no NavigationPage
        /// wrapper.
        /// </summary>
        public async Task GoToQuote(TopThreeCarQuickQuotes quote)
        {
            CurrentPage.Navigation.PushModalAsync(new CarQQResultPage(quote, false));
        }

        /// <summary>
        /// Opens quick quote type selection in its own NavigationPage so its later steps can push
        /// onto it.
        /// </summary>
        public async Task GoToQuickQuote()
        {
            await CurrentPage.Navigation.PushModalAsync(new NavigationPage(new QuickQuoteSelectionPage()));
        }

        /// <summary>
        /// Shows a home quick quote result as a modal over the current tab, like GoToQuote does for
        /// cars.
        /// </summary>
        public async Task GoToHomeQuote(TopThreeHomeQuickQuotes quote)
        {
            CurrentPage.Navigation.PushModalAsync(new HomeQQResultPage(quote, false));
        }

        /// <summary>
        /// Starts a car quick quote for a registration. A stored user with an email gets a
        /// CarQQRequestPage that is asked to fetch the quote; a user without an email only sees the
        /// selection page.
        /// </summary>
        public async Task TryGetQuote(string registration)
        {
            var preExstingOrUserSelectionPage = new NavigationPage(new CarQQPreExistingOrNewUserSelectionPage());
            var user = userRepository.GetCurrent();
            if (user != null && user.Email != null)
            {
                var isLoggedIn = authenticationService.HasUnexpiredAuthenticationResult();
                var quickQuoteRequestPage = new CarQQRequestPage(user.Email, !isLoggedIn, true);
                if (!isLoggedIn)
                {
                    // Logged out: the request page is pushed onto the new modal's stack before the
                    // modal is shown. The modal therefore opens on the request step, with the
                    // selection page beneath it for back navigation.
                    await preExstingOrUserSelectionPage.Navigation.PushAsync(quickQuoteRequestPage, false);
                    await GetTabRootPage(Tab.Quotes).Navigation.PushModalAsync(preExstingOrUserSelectionPage, false);
                    GoToTab(Tab.Quotes);
                }
                else
                {
                    // Logged in: no new modal opens; the request page is inserted beneath the
                    // first page of the topmost open modal.
                    Navigation.ModalStack.LastOrDefault().Navigation.InsertPageBefore(quickQuoteRequestPage,
                        Navigation.ModalStack.LastOrDefault().Navigation.NavigationStack.FirstOrDefault());
                }

                // Runs in either branch, after the request page has been placed in a stack.
                quickQuoteRequestPage.GetQuote(registration);
            }
            else
            {
                // Without a stored email, only the selection page is shown, presented modally from
                // the Quotes tab.
                GetTabRootPage(Tab.Quotes).Navigation.PushModalAsync(preExstingOrUserSelectionPage, false);
                GoToTab(Tab.Quotes);
            }
        }

        /// <summary>
        /// Opens a tool inside the Dashboard tab, then selects that tab. The first page of the
        /// Dashboard stack carries the navigation. Sections without a case only switch to the
        /// Dashboard.
        /// </summary>
        public async Task GoToTools(DestinationPage section, Vehicle vehicle = null)
        {
            var dashboardPage = GetTabRootPage(Tab.Dashboard).Navigation.NavigationStack[0];

            switch (section)
            {
                case DestinationPage.VehicleResearcherRunningCosts:
                    // For example, a vehicle with RunningCosts set gives a stack of the search
                    // page followed by the running costs page; with no vehicle, only the search
                    // page is shown.
                    List<Page> pages = new List<Page> { new VehicleResearcherSearchPage() };
                    if (!(vehicle is null) && vehicle.RunningCosts != null)
                    {
                        pages.Add(new RunningCostsVehicleResearcherPage(vehicle));
                    }
                    dashboardPage.Navigation.PushMultipleFromRootAsync(pages, false);
                    break;
                case DestinationPage.VehicleResearcherHistory:
                    List<Page> pages2 = new List<Page> { new VehicleResearcherSearchPage() };
                    // History details are added only for a vehicle whose Validity is Valid.
                    if (vehicle != null && vehicle.Validity == Validity.Valid)
                    {
                        pages2.Add(new VehicleHistoryVehicleResearcherPage(vehicle));
                    }
                    dashboardPage.Navigation.PushMultipleFromRootAsync(pages2, false);
                    break;
                case DestinationPage.EnergyGuide:
                    // Web-based tools open the matching address from WebAboutItemService at the
                    // Dashboard root.
                    dashboardPage.Navigation.OpenUrlAtRoot(this.webAboutItemService.MyProductsEnergyPolicy, false);
                    break;
                case DestinationPage.PetrolCalculator:
                    dashboardPage.Navigation.OpenUrlAtRoot(this.webAboutItemService.Petrol, false);
                    break;
                case DestinationPage.BroadbandCalculator:
                    dashboardPage.Navigation.OpenUrlAtRoot(this.webAboutItemService.MyProductsBroadbandContract, false);
                    break;
                case DestinationPage.EvChargingPoints:
                    dashboardPage.Navigation.OpenUrlAtRoot(this.webAboutItemService.EvChargingPoints, false);
                    break;
            }
            GoToTab(Tab.Dashboard);
        }

        /// <summary>
        /// Selects the Reminders tab and pops it to root, then may open a product as a modal over
        /// the whole tabbed page. With no product, the method stops at the Reminders root.
        /// </summary>
        public async Task GoToMyPolicies(ProductBaseViewModel productBaseViewModel = null, DueDateReminderType dueDateReminderType = DueDateReminderType.None)
        {
            GoToTab(Tab.Reminders);
            await GetTabRootPage(Tab.Reminders).Navigation.PopToRootAsync(false);
            if (productBaseViewModel != null)
            {
                // Skeleton products open the start screen. Complete ones open the product view,
                // with the reminder type passed through.
                if (productBaseViewModel.IsSkeleton())
                {
                    await Navigation.PushModalAsync(new NavigationPage(new MyProductsStartScreenPage(productBaseViewModel)));
                }
                else
                {
                    await Navigation.PushModalAsync(new NavigationPage(new ViewProductPage(productBaseViewModel, dueDateReminderType)));
                }
            }
        }

        /// <summary>
        /// Restores the logged-out roots on Quotes and Rewards, then unwinds all modals on the app
        /// root. GetTabRootPage matches both logged-in and logged-out root types, so it finds these
        /// tabs whichever roots they hold.
        /// </summary>
        public async Task OnSignOut()
        {
            Navigation.ChangeNavigationRootPage(GetTabRootPage(Tab.Quotes).Navigation, new QuickQuotesHomePage());
            Navigation.ChangeNavigationRootPage(GetTabRootPage(Tab.Rewards).Navigation, new RewardsPage());
            await App.RootPage.Navigation.UnwindModalStackToRoot(true);
        }

        /// <summary>
        /// Switches Quotes and Rewards to their logged-in roots when a valid login exists; without
        /// one, nothing changes.
        /// </summary>
        public void AdjustRootPagesBasedOnLoginStatus()
        {

            if (authenticationService.HasUnexpiredAuthenticationResult())
            {
                User user = userRepository.GetCurrent();
                // A logged-in user with no stored email gets one profile lookup; Take(1) ends the
                // subscription after the first result.
                if (user != null && !user.HasEmail())
                {
                    var subscription = userLookupMonitorableFactory.GetOrCreate(Unit.Default).Result.Take(1).Subscribe(
                    userProfile =>
                    {
                        // The user is read again inside the callback, so the update applies to the
                        // copy stored when the lookup returns. It copies the email, and the
                        // display name into FirstName.
                        User user = userRepository.GetCurrent();
                        user.Email = userProfile.Me.Email;
                        user.FirstName = userProfile.Me.DisplayName;
                        userRepository.UpdateCurrent(user);
                    },
                    exception =>
                    {
                        // Lookup failures are only sent to analytics; the root swap below does not
                        // wait for the lookup.
                        analyticsService.TrackError(TrackingEvents.Errors.UserLookUpError, exception.Message);
                    });
                }

                Navigation.ChangeNavigationRootPage(GetTabRootPage(Tab.Quotes).Navigation, new QuotesHomePage(PolicyType.Car, FetchType.Quotes));
                Navigation.ChangeNavigationRootPage(GetTabRootPage(Tab.Rewards).Navigation, new RewardsListPage());
                // The tab on show has a new root that was never selected: it appears now.
                OnCurrentPageChanged();
            }

        }

        /// <summary>
        /// Opens the subscriptions that live while the page is visible.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Disposing first keeps repeat appearances from stacking handlers on the update flag.
            updateAppEntireAppDisposable?.Dispose();
            updateAppEntireAppDisposable = featureProvider.UpdateAppEntireApp.ObservableValue.Subscribe((needsUpdate) =>
            {
                CheckIfShouldShowUpdateModal(needsUpdate);
            });

            // Notifications are observed on the synchronization context current when OnAppearing
            // runs. They reach NotificationReceived without content, so a car finance notification
            // arriving this way navigates nowhere.
            disposables.Add(
            notificationService
                .OnNotificationReceived
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(notificationType => NotificationReceived(notificationType)));
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // A disposed CompositeDisposable disposes anything added later at once, so a fresh one
            // is made for the next OnAppearing.
            disposables.Dispose();
            disposables = new CompositeDisposable();
        }

        /// <summary>
        /// On each tab switch, the root BaseContentPage of the selected tab is flagged to handle
        /// appearing, the first time only. HandleOnAppearing runs at once if that root is the
        /// visible page of its stack. For example, the first selection of Rewards with
        /// RewardsListPage on top calls HandleOnAppearing; later selections skip it because the
        /// flag is already true.
        /// </summary>
        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            var navPg = CurrentPage as NavigationPage;
            if (navPg != null)
            {
                var basePage = navPg.RootPage as BaseContentPage;

                if (basePage != null && !basePage.ShouldHandleOnAppearing)
                {
                    basePage.ShouldHandleOnAppearing = true;
                    if (navPg.CurrentPage == basePage)
                    {
                        basePage.HandleOnAppearing();
                    }
                }
            }
        }
        /// <summary>
        /// Finds a tab by the type of its NavigationPage's root rather than by index. Returns null
        /// when no tab matches or the tab value has no case.
        /// </summary>
        private Page GetTabRootPage(Tab tab)
        {
            switch (tab)
            {
                case Tab.Dashboard:
                    return Children.FirstOrDefault(page => page is NavigationPage navigationPage && navigationPage.RootPage is DashboardPage);

                case Tab.Reminders:
                    return Children.FirstOrDefault(page => page is NavigationPage navigationPage && navigationPage.RootPage is RemindersPage);

                case Tab.Quotes:
                    return Children.FirstOrDefault(page => page is NavigationPage navigationPage && (navigationPage.RootPage is QuickQuotesHomePage || navigationPage.RootPage is QuotesHomePage));

                case Tab.Rewards:
                    return Children.FirstOrDefault(page => page is NavigationPage navigationPage && (navigationPage.RootPage is RewardsPage || navigationPage.RootPage is RewardsListPage));

                case Tab.Settings:
                    return Children.FirstOrDefault(page => page is NavigationPage navigationPage && navigationPage.RootPage is SettingsPage);

                default:
                    return null;
            }
        }
        /// <summary>
        /// Sends one analytics event naming the screen that a redirect leads to. Both vehicle
        /// researcher destinations report the search screen. Values with no case, such as
        /// EvChargingPoints, send the destination as string.Empty.
        /// </summary>
        private void TrackPushNotificationPageRedirect(DestinationPage destinationPage)
        {
            string destination = string.Empty;
            switch (destinationPage)
            {
                case DestinationPage.Dashboard:
                    destination = TrackingEvents.Dashboard.ScreenViews.Dashboard;
                    break;
                case DestinationPage.EnergyGuide:
                    destination = TrackingEvents.Reminders.ScreenViews.EnergyRenew;
                    break;
                case DestinationPage.Reminders:
                    destination = TrackingEvents.Reminders.ScreenViews.Reminders;
                    break;
                case DestinationPage.QuickQuote:
                    destination = TrackingEvents.QuickQuote.ScreenViews.QuickQuote;
                    break;
                case DestinationPage.Rewards:
                    destination = TrackingEvents.Rewards.ScreenViews.Rewards;
                    break;
                case DestinationPage.VehicleResearcherHistory:
                case DestinationPage.VehicleResearcherRunningCosts:
                    destination = TrackingEvents.VehicleResearcher.ScreenViews.VehicleResearcherSearch;
                    break;
                case DestinationPage.PetrolCalculator:
                    destination = TrackingEvents.PetrolPrices.ScreenViews.PetrolPrices;
                    break;
                case DestinationPage.BroadbandCalculator:
                    destination = TrackingEvents.Reminders.ScreenViews.BroadbandRenew;
                    break;
            }

            var trackProperties = new Dictionary<string, object>
            {
                {TrackingEvents.GeneralEventProperties.Destination, destination}
            };

            this.analyticsService.TrackEvent(TrackingEvents.Others.Events.PushNotificationPageRedirect, trackProperties);
        }

        /// <summary>
        /// Only a true flag leads to the modal; false does nothing.
        /// </summary>
        private void CheckIfShouldShowUpdateModal(bool needsUpdate)
        {
            if (needsUpdate)
            {
                ShowUpdateModal();
            }
        }

        /// <summary>
        /// Waits for the splash-screen signal, then pushes the update modal on the main thread.
        /// UpdateModalPushed is set before the push is awaited, so a second signal arriving during
        /// the animation finds it already true and pushes nothing.
        /// </summary>
        private void ShowUpdateModal()
        {
            SplashScreenPage.OnSplashScreenFinished.Subscribe(async _ =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (!UpdateModalPushed)
                    {
                        UpdateModalPushed = true;
                        await Navigation.PushSemiTransparentModalAsync(new TimeToUpdateErrorPage(new TimeToUpdateErrorPageViewModel()), true);
                    }
                });
            });
        }

    }
}
