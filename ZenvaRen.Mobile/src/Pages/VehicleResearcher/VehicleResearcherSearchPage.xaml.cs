/*
 * Runs a registration lookup from this page: the view model's ShouldSearch stream hands a
 * registration to Search. Search builds a polling modal from the strategy's monitorable and pushes
 * it. The monitorable's result then opens the strategy's success page inside that modal, and its
 * error opens an error page above it. ShouldGoBack pops the page. Both view-model subscriptions
 * are made in OnAppearing and observe on the captured synchronization context, so their navigation
 * runs on that context.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.VehicleResearcher;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Strategies;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher;

/// <summary>
/// Looks a vehicle up by its registration, typed in or picked from the recent ones, and opens its
/// research pages.
/// </summary>
public partial class VehicleResearcherSearchPage : ScrollingPage
{
    private readonly IVehicleSearchStrategy vehicleSearchStrategy;
    private readonly IFactory<Page, ErrorPageRequest<string>> errorPageFactory;
    private readonly IAppConfig appConfig;

    public VehicleResearcherSearchPage() : base(typeof(VehicleResearcherSearchPageViewModel))
    {
        // The concrete VehicleResearcherStrategy is resolved rather than whatever the container
        // maps IVehicleSearchStrategy to, so this page always runs the researcher flow.
        vehicleSearchStrategy = Container.Current.Resolve<VehicleResearcherStrategy>();
        errorPageFactory = Container.Current.Resolve<IFactory<Page, ErrorPageRequest<string>>>();
        appConfig = Container.Current.Resolve<IAppConfig>();
        InitializeComponent();
    }

    protected override string PageName => TrackingEvents.VehicleResearcher.ScreenViews.VehicleResearcherSearch;

    private VehicleResearcherSearchPageViewModel ViewModel => GetViewModel<VehicleResearcherSearchPageViewModel>();

    protected override void OnAppearing()
    {
        base.OnAppearing();
        vehicleSearchStrategy.ShowRatingAlert();

        // OnAppearing runs on every appearance and subscribes anew each time, so each subscription
        // is handed to AddToDisposables instead of being kept here.
        AddToDisposables(ViewModel.ShouldGoBack
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async _ => await Navigation.PopAsync()));

        AddToDisposables(ViewModel.ShouldSearch
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async registration => await Search(registration)));
    }

    /// <summary>
    /// As ViewProductPage's lookup: the result page opens inside the polling modal, an error page
    /// above it.
    /// </summary>
    private async Task Search(string registration)
    {
        var monitorable = vehicleSearchStrategy.Monitorable(registration);
        var pollingPage = new PollingPage(monitorable.Progress, monitorable.Message, vehicleSearchStrategy.InProgressAnalyticsPageName());

        // Both handlers act only while the polling modal is on screen, so a result or error that
        // arrives after the modal has closed navigates nowhere.
        monitorable.Result.ObserveOn(SynchronizationContext.Current).Subscribe(
            async result =>
            {
                // A null result does nothing. Otherwise Researched is awaited first, then the
                // success state shows, and only after that is the success page pushed onto the
                // modal's own stack.
                if (result is not null && Navigation.IsModalShowing(pollingPage))
                {
                    await ViewModel.Researched(result);
                    await pollingPage.ActivateSuccessStateAndPauseMomentarily(Core.Strings.VehicleResearcherSuccessMessage);
                    await pollingPage.Navigation.PushAsync(vehicleSearchStrategy.SuccessPage(result, appConfig.VehicleResearcherSection));
                }
            },
            async error =>
            {
                if (Navigation.IsModalShowing(pollingPage))
                {
                    // The error page goes on the modal's stack, not this page's, and is given the
                    // error, this page and the registration.
                    await pollingPage.Navigation.PushTransparentAsync(errorPageFactory.Create(new ErrorPageRequest<string>(error, this, registration)));
                }
            });

        // The polling page is wrapped in a NavigationPage so that pollingPage.Navigation has a
        // stack for the result and error pages pushed above.
        await Navigation.PushSemiTransparentModalAsync(new NavigationPage(pollingPage), true);
    }
}
