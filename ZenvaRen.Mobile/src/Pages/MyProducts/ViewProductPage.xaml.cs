/*
 * Shows one product reminder page and, for vehicle products, leads into vehicle research sections.
 * The page wraps the given product view model in a new ViewProductViewModel for the base page and
 * keeps the injected services. GoTo either opens the success page straight away when the vehicle's
 * data is ready, or first runs a search through the vehicle search strategy behind a modal polling
 * page. The search's result or error arrives on an observable and is pushed onto the polling
 * page's own navigation stack only while that page is still showing. Analytics report the policy
 * type and whether the product is renewing.
 */
using System.Reactive.Linq;
using System.Threading;

using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Strategies;

using Newtonsoft.Json;

namespace ZenvaRen.Mobile.Pages.MyProducts;

public partial class ViewProductPage : ScrollingPage
{
    private readonly IAppConfig appConfig;
    private readonly IFactory<ProductBaseViewModel, Policy> productViewModelFactory;
    private readonly IVehicleSearchStrategy vehicleSearchStrategy;
    private readonly IFactory<Page, ErrorPageRequest<string>> errorPageFactory;
    private readonly IAnalyticsService analyticsService;
    private readonly IRatingAlertService ratingAlertService;
    private DueDateReminderType dueDateReminderType;

    /// <summary>
    /// Resolves every dependency from the shared container; the search strategy is resolved as the
    /// concrete ViewProductVehicleSearchStrategy.
    /// </summary>
    public ViewProductPage(ProductBaseViewModel productBaseViewModel, DueDateReminderType dueDateReminderType = DueDateReminderType.None)
        : this(productBaseViewModel, dueDateReminderType,
               Core.Container.Container.Current.Resolve<IFactory<ProductBaseViewModel, Policy>>(),
               Core.Container.Container.Current.Resolve<ViewProductVehicleSearchStrategy>(),
               Core.Container.Container.Current.Resolve<IFactory<Page, ErrorPageRequest<string>>>(),
               Core.Container.Container.Current.Resolve<IAnalyticsService>(),
               Core.Container.Container.Current.Resolve<IRatingAlertService>(),
               Core.Container.Container.Current.Resolve<IAppConfig>())
    { }

    public ViewProductPage(
        ProductBaseViewModel productBaseViewModel,
        DueDateReminderType dueDateReminderType,
        IFactory<ProductBaseViewModel, Policy> productViewModelFactory,
        IVehicleSearchStrategy vehicleSearchStrategy,
        IFactory<Page, ErrorPageRequest<string>> errorPageFactory,
        IAnalyticsService analyticsService,
        IRatingAlertService ratingAlertService,
        IAppConfig appConfig)
        : base(new ViewProductViewModel(productBaseViewModel))
    {
        this.appConfig = appConfig;
        this.dueDateReminderType = dueDateReminderType;
        this.productViewModelFactory = productViewModelFactory;
        this.vehicleSearchStrategy = vehicleSearchStrategy;
        this.errorPageFactory = errorPageFactory;
        this.analyticsService = analyticsService;
        this.ratingAlertService = ratingAlertService;

        InitializeComponent();
    }

    protected override string PageName => TrackingEvents.Reminders.ScreenViews.ViewReminder;

    protected override IDictionary<string, object> AnalyticsProperties
    {
        get
        {
            // Starts from the policy type's default tracking properties and adds the renewing flag
            // as the shared True/False tracking values.
            var properties = ViewModel.ProductViewModel.PolicyType.GetDefaultTrackingProperties();
            var isRenewing = ViewModel.ProductViewModel.IsRenewing;
            properties.Add(TrackingEvents.Reminders.EventProperties.IsRenewing, isRenewing ? TrackingEvents.GeneralEventProperties.True : TrackingEvents.GeneralEventProperties.False);

            return properties;
        }
    }

    ViewProductViewModel ViewModel => GetViewModel<ViewProductViewModel>();

    /// <summary>
    /// Returning true stops the platform's default back handling, so leaving the page always goes
    /// through CloseCommand.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        ViewModel.CloseCommand.Execute(null);
        return true;
    }

    /// <summary>
    /// A search runs when there is no vehicle, or when it has no running costs but supports them.
    /// For example, RunningCosts null with SupportsRunningCosts true leads to a fetch, while
    /// RunningCosts null with no support goes straight to the success page.
    /// </summary>
    async Task GoTo(VehicleResearcherSection vehicleResearcherSection, Vehicle vehicle)
    {
        if (vehicle is null || (vehicle.RunningCosts is null && vehicle.SupportsRunningCosts()))
        {
            // With no vehicle, the registration comes from the product view model, read as a
            // VehicleProductBaseViewModel.
            var registration = vehicle?.Registration ?? (ViewModel.ProductViewModel as VehicleProductBaseViewModel).Registration.Value;
            await FetchRunningCosts(vehicleResearcherSection, registration);
            return;
        }

        await NavigateToSuccessPage(vehicleResearcherSection, vehicle);
    }

    async Task FetchRunningCosts(VehicleResearcherSection vehicleResearcherSection, string registration)
    {
        // A null registration starts no search. Instead, both registrations are sent as JSON state
        // in a tracking event and an error page asks for a valid registration.
        if (registration is null)
        {
            var errorProps = new Dictionary<string, string> { { "VehicleRegistration", registration }, { "ProductVMRegistration", (ViewModel.ProductViewModel as VehicleProductBaseViewModel).Registration.Value } };
            var dictionaryProps = new Dictionary<string, object> { { TrackingEvents.GeneralEventProperties.State, JsonConvert.SerializeObject(errorProps) } };
            analyticsService.TrackEvent(TrackingEvents.Reminders.Events.ReminderRegNull, dictionaryProps);
            var errorPage = errorPageFactory.Create(new ErrorPageRequest<string>(new ArgumentNullException(), this, Core.Strings.ValidRegistrationNumberIsRequired));
            await Navigation.PushSemiTransparentModalAsync(errorPage);
            return;
        }

        // The monitorable supplies progress and message streams for the polling page, plus the
        // result stream handled below.
        var monitorable = vehicleSearchStrategy.Monitorable(registration);
        var pollingPage = new PollingPage(monitorable.Progress, monitorable.Message, vehicleSearchStrategy.InProgressAnalyticsPageName());

        // The subscription is made before the polling modal is pushed. ObserveOn runs the
        // callbacks on the synchronization context captured here, so navigation happens on that
        // context.
        monitorable.Result.ObserveOn(SynchronizationContext.Current).Subscribe(
            async result =>
            {
                // A null result, or a polling page the user has already dismissed, is ignored.
                if (result is not null && Navigation.IsModalShowing(pollingPage))
                {
                    await pollingPage.ActivateSuccessStateAndPauseMomentarily(Core.Strings.VehicleResearcherSuccessMessage);
                    // The success page is pushed inside the polling page's NavigationPage, so it
                    // stays within the same modal.
                    await pollingPage.Navigation.PushAsync(vehicleSearchStrategy.SuccessPage(result, vehicleResearcherSection));
                }
            },
            async error =>
            {
                if (Navigation.IsModalShowing(pollingPage))
                {
                    // The error page gets the searched registration as its payload.
                    var errorPage = errorPageFactory.Create(new ErrorPageRequest<string>(error, this, registration));
                    await pollingPage.Navigation.PushTransparentAsync(errorPage);
                }
            });

        // Wrapping the polling page in a NavigationPage gives the callbacks above a stack to push
        // onto.
        await Navigation.PushSemiTransparentModalAsync(new NavigationPage(pollingPage), true);
    }

    async Task NavigateToSuccessPage(VehicleResearcherSection section, Vehicle vehicle)
    {
        // The vehicle's data is already present, so the success page opens in its own modal
        // without polling.
        await Navigation.PushModalAsync(new NavigationPage(vehicleSearchStrategy.SuccessPage(vehicle, section)));
    }
}
