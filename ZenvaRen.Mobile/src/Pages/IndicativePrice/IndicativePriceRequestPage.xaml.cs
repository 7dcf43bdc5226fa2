/*
 * Runs the indicative price quote request screen, with a view model that supplies the request and
 * raises navigation events. Each time the page appears it subscribes to the view model's streams
 * and registers every subscription through AddToDisposables. A quote request from GotoPollingPage
 * starts a monitorable operation behind a modal polling page. Once both the result and a full
 * spinner rotation have arrived, the page either pushes a result page or passes the quote to a
 * handler supplied by the caller and unwinds the modal stack. The back, close and scroll-to-top
 * streams map directly to navigation or scrolling calls.
 */
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Core;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.ViewModels.IndicativePrice;
using ZenvaRen.Mobile.Extensions;
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Mobile.Pages.VehicleResearcher;

namespace ZenvaRen.Mobile.Pages.IndicativePrice;

public partial class IndicativePriceRequestPage : ScrollingPage
{
    /// <summary>
    /// When set, quotes go to this handler instead of a result page, and monitorable failures
    /// become empty quotes rather than an error page.
    /// </summary>
    private readonly Action<IndicativePriceQuote>? indicativePriceResultHandler;
    private readonly Page parentPage;
    private readonly IFactory<Page, ErrorPageRequest<IndicativePriceApiRequest>> errorPageFactory;

    /// <summary>
    /// Resolves the error page factory from the container and delegates to the injecting
    /// constructor.
    /// </summary>
    public IndicativePriceRequestPage(
        Page parentPage,
        IndicativePriceApiRequest? indicativePriceRequest = null,
        Action<IndicativePriceQuote>? indicativePriceResultHandler = null) : this(
            Core.Container.Container.Current.Resolve<IFactory<Page, ErrorPageRequest<IndicativePriceApiRequest>>>(), parentPage, indicativePriceRequest, indicativePriceResultHandler)
    {
    }

    public IndicativePriceRequestPage(
        IFactory<Page, ErrorPageRequest<IndicativePriceApiRequest>> errorPageFactory,
        Page parentPage,
        IndicativePriceApiRequest? indicativePriceRequest = null,
        Action<IndicativePriceQuote>? indicativePriceResultHandler = null) : base(typeof(IndicativePriceRequestViewModel))
    {
        this.errorPageFactory = errorPageFactory;
        this.indicativePriceResultHandler = indicativePriceResultHandler;
        this.parentPage = parentPage;

        // The view model's request is replaced only when the caller supplies one.
        if (indicativePriceRequest != null)
        {
            ViewModel.Request = indicativePriceRequest;
        }

        InitializeComponent();
    }

    protected override string PageName => TrackingEvents.IndicativePrice.ScreenViews.IndicativePriceQuoteRequest;

    private IndicativePriceRequestViewModel ViewModel => GetViewModel<IndicativePriceRequestViewModel>();

    protected override void OnAppearing()
    {
        base.OnAppearing();

        ViewModel.ShowRatingAlert();

        // Each emitted request gets its own operation and polling page, so two requests do not
        // share progress state.
        AddToDisposables(ViewModel.GotoPollingPage
            .Subscribe(async quoteRequest =>
            {
                var monitorableOperation = new IndicativePriceMonitorableOperation(quoteRequest);

                var pollingPage = new PollingPage(
                    monitorableOperation.Result.Progress,
                    monitorableOperation.Result.Message,
                    TrackingEvents.IndicativePrice.ScreenViews.IndicativePriceInProgress);

                // ObserveOn uses the synchronization context current at subscription time, so the
                // catch handler and the navigation run on it.
                monitorableOperation.Result.Result
                    .ObserveOn(SynchronizationContext.Current)
                    .Catch<IndicativePriceQuote, Exception>(ex =>
                    {
                        // Failures are only surfaced while the polling modal is still showing;
                        // otherwise a null quote is emitted and ignored below.
                        if (pollingPage.IsModalShowing())
                        {
                            if (indicativePriceResultHandler != null && ex is MonitorableException<IndicativePriceApiRequest> monitorableException)
                            {
                                // The handler still receives a result; its HasError flag later
                                // skips the success animation.
                                return Observable.Return(monitorableException.GenerateEmptyQuoteResult());
                            }

                            // Pushes the error page over the polling page, then emits null so the
                            // success branch below does nothing.
                            return Observable
                                .FromAsync(() => pollingPage.Navigation.PushTransparentAsync(errorPageFactory.Create(new ErrorPageRequest<IndicativePriceApiRequest>(ex, this, quoteRequest)), false))
                                .ObserveOn(SynchronizationContext.Current)
                                .Select(t => default(IndicativePriceQuote));
                        }
                 
                        return Observable.Return(default(IndicativePriceQuote));
                    })
                    .CombineLatest(pollingPage.FullSpinnerRoationComplete, (indicativePriceResult, spinnerRotationComplete) => indicativePriceResult)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(async result =>
                    {
                        // Drops the null emitted by the error paths and any result that arrives
                        // after the modal has been dismissed.
                        if(result != null && pollingPage.IsModalShowing())
                        {
                            if (indicativePriceResultHandler == null)
                            {
                                await pollingPage.ActivateSuccessStateAndPauseMomentarily(Strings.QuoteSuccessMessage);

                                // The result page is pushed before the polling modal is popped, so
                                // it is already underneath when the modal closes.
                                await this.Navigation.PushAsync(new IndicativePriceResultPage(result));

                                await this.PopPollingPage(true);
                            }
                            else
                            {
                                if (!result.HasError)
                                {
                                    await pollingPage.ActivateSuccessStateAndPauseMomentarily(Strings.SuccessMessage);
                                }

                                indicativePriceResultHandler?.Invoke(result);

                                await this.Navigation.UnwindModalStackTo<RunningCostsVehicleResearcherPage>(true);
                            }
                        }
                    });

                // The modal is pushed before Start, so the IsModalShowing checks above hold when
                // results arrive.
                await this.Navigation.PushSemiTransparentModalAsync(new NavigationPage(pollingPage), true);

                monitorableOperation.Start();
            }));

        // Back, close and scroll requests are observed on the UI context, and their navigation
        // tasks are not awaited.
        AddToDisposables(ViewModel.ShouldGoBack
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => { Navigation.PopAsync(); }));

        AddToDisposables(ViewModel.ShouldClose
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => { Navigation.PopModalAsync(); }));

        // Scrolls vertically to the top and keeps the current horizontal offset.
        AddToDisposables(ViewModel.ScrollToTop
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => { ScrollView.ScrollToAsync(ScrollView.ScrollX, 0, true); }));
    }
}
