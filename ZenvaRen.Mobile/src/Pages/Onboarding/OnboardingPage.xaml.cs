/*
 * Decides where a new user goes from onboarding once the view model's ShouldShowAddProductsPage
 * stream fires. For a signed-in user it polls the recent-quotes monitorable behind a
 * semi-transparent progress modal and acts on the first result. If the result reports no quotes,
 * the page fills its product-card carousel. Otherwise it records every product type against the
 * user in Braze and in tracking, then opens the products area. A failed fetch, or a user without
 * an unexpired authentication result, is sent to the add-new-products page instead.
 */
using BrazeAnalytics;
using CommunityToolkit.Maui.Core.Primitives;
using CommunityToolkit.Maui.Views;
using ZenvaRen.Api.SDK.MobileBFF.MetaData;
using ProductType = ZenvaRen.Core.Models.Policies.PolicyType;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Constants;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.Repositories;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.ViewModels.Onboarding;
using ZenvaRen.Core.ViewModels.Onboarding.OnboardingProductCardViewModels;
using ZenvaRen.Mobile.Mapping;
using ZenvaRen.Mobile.Pages.MyProducts;
using ZenvaRen.Mobile.Pages.Shared;
using ZenvaRen.Mobile.Services;
using ZenvaRen.Mobile.Views;
using ZenvaRen.Mobile.Views.Common;
using ZenvaRen.Mobile.Views.Layouts;
using Microsoft.Extensions.Primitives;
using System.Reactive.Linq;
using static ZenvaRen.Core.Analytics.TrackingEvents;
using ProductListingsViewModel = ZenvaRen.Core.ViewModels.Dashboard.RemindersViewModel;

namespace ZenvaRen.Mobile.Pages.Onboarding;

public partial class OnboardingPage : BaseContentPage
{
    protected override string PageName { get; } = TrackingEvents.AppStartup.ScreenViews.Onboarding;

    private readonly IMonitorableFactory<int, AllRecentQuoteResponse> quoteResultsMonitorableFactory;
    private readonly ICacheRepository<ActivityPageResult<MotorActivity>> carQuoteCache;
    private readonly ICacheRepository<ActivityPageResult<HomeActivity>> homeQuoteCache;
    private readonly ICacheRepository<ActivityPageResult<MotorbikeActivity>> bikeQuoteCache;
    private readonly ICacheRepository<ActivityPageResult<TravelActivity>> travelQuoteCache;
    private readonly ICacheRepository<ActivityPageResult<PetActivity>> petQuoteCache;
    private readonly ICacheRepository<ActivityPageResult<VanActivity>> vanQuoteCache;
    private readonly IFactory<OnboardingProductCardViewModel, IQuoteActivity> onboardingProductCardFactory;
    private readonly IAuthenticationService authenticationService;

    /// <summary>
    /// The base constructor gets the view model type, which the ViewModel property below reads back
    /// through GetViewModel.
    /// </summary>
    public OnboardingPage(IMonitorableFactory<int, AllRecentQuoteResponse> quoteResultsMonitorableFactory,
        ICacheRepository<ActivityPageResult<MotorActivity>> carQuoteCache,
        ICacheRepository<ActivityPageResult<HomeActivity>> homeQuoteCache,
        ICacheRepository<ActivityPageResult<MotorbikeActivity>> bikeQuoteCache,
        ICacheRepository<ActivityPageResult<TravelActivity>> travelQuoteCache,
        ICacheRepository<ActivityPageResult<PetActivity>> petQuoteCache,
        ICacheRepository<ActivityPageResult<VanActivity>> vanQuoteCache,
        IFactory<OnboardingProductCardViewModel, IQuoteActivity> onboardingProductCardFactory,
        IAuthenticationService authenticationService)
        : base(typeof(OnboardingViewModel))
    {
        // Builds the XAML tree first, which creates the carouselView and indicatorView controls
        // that the quote-result handler writes to.
        InitializeComponent();

        this.quoteResultsMonitorableFactory = quoteResultsMonitorableFactory;
        this.carQuoteCache = carQuoteCache;
        this.homeQuoteCache = homeQuoteCache;
        this.bikeQuoteCache = bikeQuoteCache;
        this.travelQuoteCache = travelQuoteCache;
        this.petQuoteCache = petQuoteCache;
        this.vanQuoteCache = vanQuoteCache;
        this.onboardingProductCardFactory = onboardingProductCardFactory;
        this.authenticationService = authenticationService;
    }

    /// <summary>
    /// Lets the page be built without arguments by resolving every dependency from the global
    /// container in the same order as the main constructor's parameters.
    /// </summary>
    public OnboardingPage()
        : this(Container.Current.Resolve<IMonitorableFactory<int, AllRecentQuoteResponse>>(),
              Container.Current.Resolve<ICacheRepository<ActivityPageResult<MotorActivity>>>(),
              Container.Current.Resolve<ICacheRepository<ActivityPageResult<HomeActivity>>>(),
              Container.Current.Resolve<ICacheRepository<ActivityPageResult<MotorbikeActivity>>>(),
              Container.Current.Resolve<ICacheRepository<ActivityPageResult<TravelActivity>>>(),
              Container.Current.Resolve<ICacheRepository<ActivityPageResult<PetActivity>>>(),
              Container.Current.Resolve<ICacheRepository<ActivityPageResult<VanActivity>>>(),
              Container.Current.Resolve<IFactory<OnboardingProductCardViewModel, IQuoteActivity>>(),
              Container.Current.Resolve<IAuthenticationService>())
    {
    }

    private OnboardingViewModel ViewModel => this.GetViewModel<OnboardingViewModel>();

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The subscription goes into the page's disposables. Observing on the context captured
        // here keeps the handler on the thread that ran OnAppearing, so it can push pages and
        // touch controls.
        this.AddToDisposables(ViewModel.ShouldShowAddProductsPage
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async addProductsOnFinished =>
        {
            // Only an authenticated user can have saved quotes fetched. Anyone else goes straight
            // to the add-products flow in the else branch.
            if (authenticationService.HasUnexpiredAuthenticationResult())
            {
                // Asks the factory for the monitorable under key 0. Its Progress and Message feed
                // the polling page, and its Result carries the quote response.
                var resultsMonitorable = quoteResultsMonitorableFactory.GetOrCreate(0);

                // The polling page only displays progress and a message. The tracking constant
                // passed in names the screen view for this fetch.
                var monitoringPage = new PollingPage(resultsMonitorable.Progress, resultsMonitorable.Message,
                    TrackingEvents.PersonalisedOnboarding.ScreenViews.FetchingUserDetails);

                // Take(1) means only the first response or error is handled, after which this
                // inner subscription completes. The handler is attached before the modal is
                // awaited, so it is already in place when a result arrives.
                resultsMonitorable.Result.ObserveOn(SynchronizationContext.Current).Take(1).Subscribe(
                    response =>
                    {
                        // With no quotes the user stays on this page. The carousel's layout is
                        // told to try showing its helpful-links component, and the carousel gets
                        // one card per product.
                        if (!response.HasQuotes)
                        {
                            ((OnboardingProductsScrollItemsLayout)carouselView.CarouselView.ItemsLayout).TryShowHelpfulLinksComponent = true;

                            // The six cards come in a fixed order: motor, home, motorbike, travel,
                            // pet, van. Each response quote is cast to IQuoteActivity so the
                            // single card factory can build it.
                            carouselView.ItemsSource = new List<OnboardingProductCardViewModel>
                                {
                                    onboardingProductCardFactory.Create((IQuoteActivity)response.MotorQuote),
                                    onboardingProductCardFactory.Create((IQuoteActivity)response.HomeQuote),
                                    onboardingProductCardFactory.Create((IQuoteActivity)response.MotorbikeQuote),
                                    onboardingProductCardFactory.Create((IQuoteActivity)response.TravelQuote),
                                    onboardingProductCardFactory.Create((IQuoteActivity)response.PetQuote),
                                    onboardingProductCardFactory.Create((IQuoteActivity)response.VanQuote),
                                };

                            // The indicator counts only cards whose HasQuote is true, not all six
                            // items. If only the motor and pet cards report a quote, Count is 2.
                            indicatorView.Count = carouselView.ItemsSource.OfType<OnboardingProductCardViewModel>().Count(x => x.HasQuote);
                            indicatorView.IsVisible = true;
                        }
                        else
                        {
                            // Every product type is handled the same way: the matching string is
                            // added to the Braze Products attribute array, then a ProductPurchased
                            // event with that product's name is submitted. The order is car, bike,
                            // van, pet, home, travel.
                            BrazeBinding.Braze.CurrentUser.AddToCustomAttributeArray(BrazeConstants.AttributeArrays.Products, ProductMapper.ToBrazeString(ProductType.Car));
                            TrySubmitTrackingEvent(new EventRequestModel(TrackingEvents.AccountCreation.Api.ProductPurchased,
                                new Dictionary<string, string>() { { TrackingEvents.GenericProperties.Product, TrackingEvents.GenericProperties.ProductTypeToString(ProductType.Car) } }));

                            BrazeBinding.Braze.CurrentUser.AddToCustomAttributeArray(BrazeConstants.AttributeArrays.Products, ProductMapper.ToBrazeString(ProductType.Bike));
                            TrySubmitTrackingEvent(new EventRequestModel(TrackingEvents.AccountCreation.Api.ProductPurchased,
                                new Dictionary<string, string>() { { TrackingEvents.GenericProperties.Product, TrackingEvents.GenericProperties.ProductTypeToString(ProductType.Bike) } }));

                            BrazeBinding.Braze.CurrentUser.AddToCustomAttributeArray(BrazeConstants.AttributeArrays.Products, ProductMapper.ToBrazeString(ProductType.Van));
                            TrySubmitTrackingEvent(new EventRequestModel(TrackingEvents.AccountCreation.Api.ProductPurchased,
                                new Dictionary<string, string>() { { TrackingEvents.GenericProperties.Product, TrackingEvents.GenericProperties.ProductTypeToString(ProductType.Van) } }));

                            BrazeBinding.Braze.CurrentUser.AddToCustomAttributeArray(BrazeConstants.AttributeArrays.Products, ProductMapper.ToBrazeString(ProductType.Pet));
                            TrySubmitTrackingEvent(new EventRequestModel(TrackingEvents.AccountCreation.Api.ProductPurchased,
                                new Dictionary<string, string>() { { TrackingEvents.GenericProperties.Product, TrackingEvents.GenericProperties.ProductTypeToString(ProductType.Pet) } }));

                            BrazeBinding.Braze.CurrentUser.AddToCustomAttributeArray(BrazeConstants.AttributeArrays.Products, ProductMapper.ToBrazeString(ProductType.Home));
                            TrySubmitTrackingEvent(new EventRequestModel(TrackingEvents.AccountCreation.Api.ProductPurchased,
                                new Dictionary<string, string>() { { TrackingEvents.GenericProperties.Product, TrackingEvents.GenericProperties.ProductTypeToString(ProductType.Home) } }));

                            BrazeBinding.Braze.CurrentUser.AddToCustomAttributeArray(BrazeConstants.AttributeArrays.Products, ProductMapper.ToBrazeString(ProductType.Travel));
                            TrySubmitTrackingEvent(new EventRequestModel(TrackingEvents.AccountCreation.Api.ProductPurchased,
                                new Dictionary<string, string>() { { TrackingEvents.GenericProperties.Product, TrackingEvents.GenericProperties.ProductTypeToString(ProductType.Travel) } }));

                            // Without a current Shell there is no route to navigate, so the app
                            // root is swapped to the page bound to ProductListingsViewModel
                            // instead.
                            if (Shell.Current != null)
                            {
                                Shell.Current.GoToAsync(NavigationConstants.Shell.Products);
                            }
                            else
                            {
                                AppShell.SetRootPageFromViewModel<ProductListingsViewModel>();
                            }
                        }
                    }, error =>
                    {
                        // A failed quote fetch falls back to the same add-products page as the
                        // unauthenticated branch, with the same addProductsOnFinished flag and the
                        // Onboarding source.
                        Navigation.PushAsync(new AddNewProductsPage(AddNewProductsSource.Onboarding, addProductsOnFinished: addProductsOnFinished));
                    });

                // The progress modal stays up while the monitorable works. The result handler
                // above then decides the destination.
                await PresentSemiTransparentModalPage(monitoringPage);
            }
            else
            {
                // An unauthenticated user skips the quote fetch and the modal, and gets the
                // add-products page directly.
                await Navigation.PushAsync(new AddNewProductsPage(AddNewProductsSource.Onboarding, addProductsOnFinished: addProductsOnFinished));
            }
        }));
    }

    /// <summary>
    /// Returning true reports the hardware back press as handled, so the platform does not pop this
    /// page.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        // Disabling back button
        return true;
    }
}
