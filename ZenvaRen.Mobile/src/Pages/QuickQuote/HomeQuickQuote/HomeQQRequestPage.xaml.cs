/*
 * Builds and sends a home quick quote request, then shows a polling modal while the request runs.
 * The short constructor resolves three factories from the container and hands them to the full
 * constructor, which binds the view model, sets the email and back-arrow visibility, then calls
 * OnReappearing to subscribe to the view model's navigation streams. When the view model asks for
 * a new quote, shouldShowResult picks one of two monitorable factories and one of two outcomes:
 * pushing a result page, or switching to the logged-in home quotes and unwinding the modal stack.
 * A failure in either path pushes an error page over the polling modal.
 */
#pragma warning disable
using System;
using System.Reactive.Linq;
using ZenvaRen.Mobile.Extensions;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages.QuickQuote.HomeQuickQuote;

public partial class HomeQQRequestPage : ScrollingPage
{
	/// <summary>
	/// Builds the error page for both failure paths from the exception, this page and the original
	/// request payload, so the error page has the request it was built from.
	/// </summary>
	private readonly global::ZenvaRen.Core.Factories.IFactory<global::Microsoft.Maui.Controls.Page, global::ZenvaRen.Mobile.Pages.ErrorPageRequest<global::ZenvaRen.Api.SDK.QuickQuote.HomeQuickQuoteApiRequest>> errorPageFactory;
	/// <summary>
	/// Used when shouldShowResult is true; its result is the top three quotes shown on the result
	/// page.
	/// </summary>
	private readonly global::ZenvaRen.Core.Factories.IMonitorableFactory<global::ZenvaRen.Api.SDK.QuickQuote.HomeQuickQuoteApiRequest, string, global::ZenvaRen.Core.Models.QuickQuote.HomeQuickQuote.TopThreeHomeQuickQuotes> quoteRequestMonitorableFactory;
	/// <summary>
	/// Used when shouldShowResult is false; its string result is only checked for null before
	/// leaving the flow.
	/// </summary>
	private readonly global::ZenvaRen.Core.Factories.IMonitorableFactory<global::ZenvaRen.Api.SDK.QuickQuote.HomeQuickQuoteApiRequest, string, string> quoteInitialRequestMonitorableFactory;
	private readonly bool shouldShowResult;

	public HomeQQRequestPage(string email, bool shouldShowResult = true, bool includeBackNavigationalArrow = true)
		: this(global::ZenvaRen.Core.Container.Container.Current.Resolve<global::ZenvaRen.Core.Factories.IFactory<global::Microsoft.Maui.Controls.Page, global::ZenvaRen.Mobile.Pages.ErrorPageRequest<global::ZenvaRen.Api.SDK.QuickQuote.HomeQuickQuoteApiRequest>>>(), global::ZenvaRen.Core.Container.Container.Current.Resolve<global::ZenvaRen.Core.Factories.IMonitorableFactory<global::ZenvaRen.Api.SDK.QuickQuote.HomeQuickQuoteApiRequest, string, global::ZenvaRen.Core.Models.QuickQuote.HomeQuickQuote.TopThreeHomeQuickQuotes>>(), global::ZenvaRen.Core.Container.Container.Current.Resolve<global::ZenvaRen.Core.Factories.IMonitorableFactory<global::ZenvaRen.Api.SDK.QuickQuote.HomeQuickQuoteApiRequest, string, string>>(), email, shouldShowResult, includeBackNavigationalArrow)
	{
	}

	public HomeQQRequestPage(global::ZenvaRen.Core.Factories.IFactory<global::Microsoft.Maui.Controls.Page, global::ZenvaRen.Mobile.Pages.ErrorPageRequest<global::ZenvaRen.Api.SDK.QuickQuote.HomeQuickQuoteApiRequest>> errorPageFactory,
		global::ZenvaRen.Core.Factories.IMonitorableFactory<global::ZenvaRen.Api.SDK.QuickQuote.HomeQuickQuoteApiRequest, string, global::ZenvaRen.Core.Models.QuickQuote.HomeQuickQuote.TopThreeHomeQuickQuotes> quoteRequestMonitorableFactory,
		global::ZenvaRen.Core.Factories.IMonitorableFactory<global::ZenvaRen.Api.SDK.QuickQuote.HomeQuickQuoteApiRequest, string, string> quoteInitialRequestMonitorableFactory, string email, bool shouldShowResult = true, bool includeBackNavigationalArrow = true)
		: base(typeof(global::ZenvaRen.Core.ViewModels.QuickQuote.HomeQuickQuote.HomeQQRequestPageViewModel))
	{
		this.errorPageFactory = errorPageFactory;
		this.quoteRequestMonitorableFactory = quoteRequestMonitorableFactory;
		this.quoteInitialRequestMonitorableFactory = quoteInitialRequestMonitorableFactory;
		// Fixed at construction, so every quote fetched from this page instance takes the same
		// branch.
		this.shouldShowResult = shouldShowResult;
		// View model state is set before InitializeComponent and before the subscriptions below
		// are created.
		ViewModel.Email.Value = email;
		ViewModel.BackArrowIsVisible = includeBackNavigationalArrow;
		InitializeComponent();
		// Called directly so the view model subscriptions exist as soon as the page is built; it
		// runs SetupViewModelSubscriptions and then the base handler.
		OnReappearing();
	}

	protected override string PageName => global::ZenvaRen.Core.Analytics.TrackingEvents.HomeQuickQuote.ScreenViews.QuoteRequest;

	private global::ZenvaRen.Core.ViewModels.QuickQuote.HomeQuickQuote.HomeQQRequestPageViewModel ViewModel => GetViewModel<global::ZenvaRen.Core.ViewModels.QuickQuote.HomeQuickQuote.HomeQQRequestPageViewModel>();

	protected override void OnAppearing()
	{
		base.OnAppearing();
		// Runs on every appearance, not just the first.
		ViewModel.ShowRatingAlert();
	}

	protected override void OnReappearing()
	{
		SetupViewModelSubscriptions();
		base.OnReappearing();
	}

	private void SetupViewModelSubscriptions()
	{
		// Each subscription marshals onto the SynchronizationContext current when this method
		// runs, so navigation calls happen on that context, and each is added to the page's
		// disposables.
		AddToDisposables(ViewModel.ShouldGoBack
			.ObserveOn(System.Threading.SynchronizationContext.Current!)
			.Subscribe(async _ => { Navigation.PopAsync(); }));

		AddToDisposables(ViewModel.ShouldClose
			.ObserveOn(System.Threading.SynchronizationContext.Current!)
			.Subscribe(async _ => { Navigation.PopModalAsync(); }));

		AddToDisposables(ViewModel.ShouldFetchANewQuote.ObserveOn(System.Threading.SynchronizationContext.Current!).Subscribe(async pollingQuestionRequestPayload =>
		{
			PollingPage pollingPage;

			if (shouldShowResult)
			{
				var quoteRequestMonitorable = quoteRequestMonitorableFactory.GetOrCreate(pollingQuestionRequestPayload.RequestPayload);
				pollingPage = new PollingPage(quoteRequestMonitorable.Progress, quoteRequestMonitorable.Message, global::ZenvaRen.Core.Analytics.TrackingEvents.HomeQuickQuote.ScreenViews.QuickQuoteInProgress, shouldAllowAndroidBackButton: true);

				// CombineLatest emits only after both the quote result and the spinner's
				// full-rotation signal have produced a value, so the result page waits for at
				// least one complete rotation even when the quote returns first.
				quoteRequestMonitorable.Result.ObserveOn(System.Threading.SynchronizationContext.Current)
					.CombineLatest(pollingPage.FullSpinnerRoationComplete, (quoteResult, spinnerRotationComplete) => quoteResult)
					.ObserveOn(System.Threading.SynchronizationContext.Current)
					.Subscribe(
						async result =>
						{
							// Skips navigation if the polling modal is no longer showing, for
							// example after the user closed it with the Android back button, which
							// this branch allows.
							if (result is not null && pollingPage.IsModalShowing())
							{
								await pollingPage.ActivateSuccessStateAndPauseMomentarily(global::ZenvaRen.Core.Strings.QuoteSuccessMessage);
								// The result page is pushed onto this page's stack before the
								// polling modal is popped, so it is already underneath when the
								// modal closes.
								await Navigation.PushAsync(new HomeQQResultPage(result, true));
								await this.PopPollingPage(animated: true);
							}
						}, async exception =>
						{
							if (pollingPage.IsModalShowing())
							{
								var errorPage = errorPageFactory.Create(new ErrorPageRequest<global::ZenvaRen.Api.SDK.QuickQuote.HomeQuickQuoteApiRequest>(exception, this, pollingQuestionRequestPayload.RequestPayload));
								// Pushed on the polling page's own navigation stack, which exists
								// because that page is wrapped in a NavigationPage below.
								await pollingPage.Navigation.PushTransparentAsync(errorPage, animated: false);
							}
						});
			}
			else
			{
				var quoteRequestMonitorable = quoteInitialRequestMonitorableFactory.GetOrCreate(pollingQuestionRequestPayload.RequestPayload);
				// The Android back button is disabled here, so the modal can't be dismissed while
				// the initial request runs.
				pollingPage = new PollingPage(quoteRequestMonitorable.Progress, quoteRequestMonitorable.Message, global::ZenvaRen.Core.Analytics.TrackingEvents.HomeQuickQuote.ScreenViews.QuickQuoteInProgress, shouldAllowAndroidBackButton: false);

				quoteRequestMonitorable.Result.ObserveOn(System.Threading.SynchronizationContext.Current)
					.CombineLatest(pollingPage.FullSpinnerRoationComplete, (quoteResult, spinnerRotationComplete) => quoteResult)
					.ObserveOn(System.Threading.SynchronizationContext.Current)
					.Subscribe(
						async result =>
						{
							if (result is not null && pollingPage.IsModalShowing())
							{
								// Switches the root to the logged-in home quotes before unwinding
								// modals, so the user lands there once the modal stack is cleared.
								App.RootPage?.GoToLoggedInQuotes(global::ZenvaRen.Core.Models.Policies.PolicyType.Home);
								await Navigation.UnwindModalStackToRoot();
							}
						}, async exception =>
						{
							if (pollingPage.IsModalShowing())
							{
								// Unlike the other branch, the error page gets a new Exception
								// rather than the one received.
								var errorPage = errorPageFactory.Create(new ErrorPageRequest<global::ZenvaRen.Api.SDK.QuickQuote.HomeQuickQuoteApiRequest>(new Exception(), this, pollingQuestionRequestPayload.RequestPayload));
								await pollingPage.Navigation.PushTransparentAsync(errorPage, animated: false);
							}
						});
			}

			// Pushed only after both result subscriptions are in place, wrapped in a
			// NavigationPage so error pages can be pushed on top of it.
			await Navigation.PushSemiTransparentModalAsync(new NavigationPage(pollingPage));
		}));
	}
}
