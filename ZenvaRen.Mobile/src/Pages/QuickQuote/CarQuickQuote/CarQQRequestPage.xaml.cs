/*
 * Runs the car quick-quote request screen. The email and back-arrow flag go into the view model,
 * and the page then turns view model signals into navigation. When a new quote is requested, it
 * shows a polling modal tied to a monitorable request. With shouldShowResult set, it waits for the
 * top-three quotes, records timing metrics and opens the result page; otherwise it waits for the
 * initial request and the spinner, then switches to the logged-in quotes. Failures while the
 * polling modal is showing put an error page over it.
 */
using ZenvaRen.Api.SDK;
using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Errors;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Polling;
using ZenvaRen.Core.ViewModels.Polling.PollingResponses;
using ZenvaRen.Core.ViewModels.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.ViewModels.Quotes;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.Views.Common;
using System.Reactive.Linq;

namespace ZenvaRen.Mobile.Pages.QuickQuote.CarQuickQuote;

public partial class CarQQRequestPage : ScrollingPage
{

	#region Stored Variables

	private readonly IFactory<Page, ErrorPageRequest<QuickQuoteApiRequest>> errorPageFactory;
	private readonly IMonitorableFactory<QuickQuoteApiRequest, string, TopThreeCarQuickQuotes> quoteRequestMonitorableFactory;
	private readonly IMonitorableFactory<QuickQuoteApiRequest, string, string> quoteInitialRequestMonitorableFactory;
	private readonly IAnalyticsService analyticsService;
	/// <summary>
	/// Chooses which branch handles a fetch: true pushes CarQQResultPage, false returns to the
	/// logged-in quotes.
	/// </summary>
	private readonly bool shouldShowResult;

	#endregion

	#region Constructors

	/// <summary>
	/// Resolves every dependency from Container.Current and passes it to the injectable constructor
	/// below.
	/// </summary>
	public CarQQRequestPage(string email, bool shouldShowResult = true, bool includeBackNavigationalArrow = true) : this(
		Container.Current.Resolve<IFactory<Page, ErrorPageRequest<QuickQuoteApiRequest>>>(),
		Container.Current.Resolve<IMonitorableFactory<QuickQuoteApiRequest, string, TopThreeCarQuickQuotes>>(),
		Container.Current.Resolve<IMonitorableFactory<QuickQuoteApiRequest, string, string>>(),
		email,
		Container.Current.Resolve<IAnalyticsService>(),
		shouldShowResult,
		includeBackNavigationalArrow)
	{ }

	#endregion

	public CarQQRequestPage(
		IFactory<Page, ErrorPageRequest<QuickQuoteApiRequest>> errorPageFactory,
		IMonitorableFactory<QuickQuoteApiRequest, string, TopThreeCarQuickQuotes> quoteRequestMonitorableFactory,
		IMonitorableFactory<QuickQuoteApiRequest, string, string> quoteInitialRequestMonitorableFactory,
		string email,
		IAnalyticsService analyticsService,
		bool shouldShowResult = true,
		bool includeBackNavigationalArrow = true
	) : base(typeof(CarQQRequestPageViewModel))
	{
		this.errorPageFactory = errorPageFactory;
		this.quoteRequestMonitorableFactory = quoteRequestMonitorableFactory;
		this.quoteInitialRequestMonitorableFactory = quoteInitialRequestMonitorableFactory;
		this.analyticsService = analyticsService;
		this.shouldShowResult = shouldShowResult;

		// These are set before InitializeComponent, so the bindings read the email and arrow
		// visibility on their first pass.
		ViewModel.Email.Value = email;
		ViewModel.BackArrowIsVisible = includeBackNavigationalArrow;

		InitializeComponent();
		// Called here so the view model subscriptions exist from construction, not only after the
		// page reappears.
		OnReappearing();
	}

	protected override String PageName => TrackingEvents.CarQuickQuote.ScreenViews.QuoteRequest;

	private CarQQRequestPageViewModel ViewModel => GetViewModel<CarQQRequestPageViewModel>();

	/// <summary>
	/// Lets code outside the page start a quote for a given registration without the user typing
	/// it.
	/// </summary>
	public void GetQuote(string registration)
	{
		ViewModel.Registration.Value = registration;
		ViewModel.FetchANewQuoteCommand.Execute();
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		ViewModel.ShowRatingAlert();
	}

	protected override void OnReappearing()
	{
		SetupViewModelSubscriptions();
		base.OnReappearing();
	}

	private void SetupViewModelSubscriptions()
	{
		// Each subscription goes to AddToDisposables, and each handler runs on the current UI
		// synchronization context.
		AddToDisposables(ViewModel.ShouldGoBack.ObserveOn(SynchronizationContext.Current)
			.Subscribe(async (_) =>
			{
				Navigation.PopAsync();
			}));

		AddToDisposables(ViewModel.ShouldClose.ObserveOn(SynchronizationContext.Current)
			.Subscribe(async (_) =>
			{
				Navigation.PopModalAsync();
			}));

		AddToDisposables(ViewModel.ShouldFetchANewQuote.ObserveOn(SynchronizationContext.Current)
			.Subscribe((async (pollingQuestionRequestPayload) =>
			{

				PollingPage pollingPage;

				// Each branch builds its own PollingPage and subscribes to the monitorable's
				// result before the modal is pushed at the end of this handler.
				if (shouldShowResult)
				{
					var monitorable = quoteRequestMonitorableFactory.GetOrCreate(pollingQuestionRequestPayload.RequestPayload);

					// Publish().RefCount() shares one subscription to the promotion stream between
					// the polling page and the result pipeline below.
					var promotionObservable = pollingQuestionRequestPayload.PollingQuestionBaseViewModelObservable.Publish().RefCount();

					pollingPage = new PollingPage(monitorable.Progress, monitorable.Message, TrackingEvents.CarQuickQuote.ScreenViews.QuickQuoteInProgress, promotionObservable, shouldShowResult);

					var requestTime = DateTime.UtcNow;

					// CombineLatest emits only after both streams have produced a value, so a
					// quote waits for the promotion stream; the selector keeps the quote and drops
					// the promotion view model.
					monitorable.Result.ObserveOn(SynchronizationContext.Current)
						.CombineLatest(promotionObservable.TakeLastGuaranteeOneSignal(), ((quote, promotionViewModel) => quote))
						.ObserveOn(SynchronizationContext.Current)
						.Subscribe(async (result) =>
						{
							if (result != null && pollingPage.IsModalShowing())
							{
								// Metrics are tracked only for responses received after this fetch
								// began. A null ResponseReceivedTime makes the lifted comparison
								// false, so nothing is tracked.
								if (result.ResponseReceivedTime > requestTime)
								{
									var now = DateTime.UtcNow;
									// Both times are measured from RequestStartTime: with a start
									// at 10:00:00, a response at 10:00:04 and display at 10:00:07,
									// received is 4 and shown is 7.
									var shown = now.Subtract(result.RequestStartTime).TotalSeconds;
									var received = result.ResponseReceivedTime?.Subtract(result.RequestStartTime).TotalSeconds;
									var metricDimensions = new Dictionary<string, object>
									{
										{ TrackingEvents.Metrics.Api.Received, received },
										{ TrackingEvents.Metrics.Api.Shown, shown }
									};

									analyticsService.TrackEvent(TrackingEvents.CarQuickQuote.Events.QuoteShown, metricDimensions);
								}

								// The success state is shown first, then the result page is
								// pushed, and only then is the polling page popped.
								await pollingPage.ActivateSuccessStateAndPauseMomentarily(Strings.QuoteSuccessMessage);
								await Navigation.PushAsync(new CarQQResultPage(result, shouldCaptureEvent: true));
								await this.PopPollingPage();
							}
						}, async exception =>
						{
							if (pollingPage.IsModalShowing())
							{
								// The error page is pushed over the polling modal without a
								// dismiss button, and it gets this page and the original request
								// payload.
								var errorPage = errorPageFactory.Create(new ErrorPageRequest<QuickQuoteApiRequest>(exception, this, pollingQuestionRequestPayload.RequestPayload));

								await pollingPage.Navigation.PushTransparentAsync(errorPage, shouldShowDismissButton: false);
							}
						});
				}
				else
				{
					var monitorable = quoteInitialRequestMonitorableFactory.GetOrCreate(pollingQuestionRequestPayload.RequestPayload);

					pollingPage = new PollingPage(monitorable.Progress, monitorable.Message, TrackingEvents.CarQuickQuote.ScreenViews.QuickQuoteInProgress, null, shouldShowResult);

					monitorable.Result.ObserveOn(SynchronizationContext.Current)
						.CombineLatest(pollingPage.FullSpinnerRoationComplete, (quoteResult, spinnerRotationComplete) => quoteResult)
						.ObserveOn(SynchronizationContext.Current)
						.Subscribe(async (result) =>
						{
							if (result != null && pollingPage.IsModalShowing())
							{
								// Switches the root page to the quotes view, then clears every
								// modal, the polling one included.
								App.RootPage?.GoToLoggedInQuotes();
								await Navigation.UnwindModalStackToRoot(animated: true);
							}
						}, async exception =>
						{
							if (pollingPage.IsModalShowing())
							{
								// Only vehicle registration errors reach the error page unchanged;
								// any other exception is replaced by a new plain exception.
								if (exception is not VehicleRegistrationException<QuickQuoteApiRequest>)
								{
									exception = new();
								}
								var errorPage = errorPageFactory.Create(new ErrorPageRequest<QuickQuoteApiRequest>(exception, this, pollingQuestionRequestPayload.RequestPayload));

								await pollingPage.Navigation.PushTransparentAsync(errorPage, shouldShowDismissButton: false);
							}
						});
				}

				// The polling page is wrapped in a NavigationPage so that error pages can later be
				// pushed on its own navigation stack.
				await Navigation.PushSemiTransparentModalAsync(new NavigationPage(pollingPage));
			}))
		);
	}
}
