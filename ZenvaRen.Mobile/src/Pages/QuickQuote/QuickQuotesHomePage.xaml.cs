/*
 * Turns view-model signals into navigation. Each stream opens a car or home selection page
 * modally, hands saved quotes to the root page, or opens a web link, and every subscription is
 * kept in the page's disposables.
 */
using ZenvaRen.Core.ViewModels.QuickQuote;
using ZenvaRen.Mobile.Extensions;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Container;
using ZenvaRen.Mobile.Pages.QuickQuote.CarQuickQuote;
using ZenvaRen.Mobile.Pages.QuickQuote.HomeQuickQuote;

namespace ZenvaRen.Mobile.Pages.QuickQuote;

public partial class QuickQuotesHomePage : LoginBasedPage, IMainTabbedPage
{
	public QuickQuotesHomePage() : base(false, Container.Current.Resolve<QuickQuotesHomePageViewModel>(), false)
	{
		InitializeComponent();
		// Called here so the subscriptions exist from construction, not only after the page first
		// reappears.
		OnReappearing();
	}

	protected override string PageName => TrackingEvents.QuickQuote.ScreenViews.QuickQuote;

	QuickQuotesHomePageViewModel ViewModel => GetViewModel<QuickQuotesHomePageViewModel>();

	protected override void OnReappearing()
	{
		base.OnReappearing();

		// ObserveOn captures SynchronizationContext.Current when this method runs, so handlers are
		// posted back to that context before they touch Navigation.
		AddToDisposables(
			ViewModel.CarShouldOpenNewOrExistingUserPage.ObserveOn(SynchronizationContext.Current)
			.Subscribe(async _ =>
				 await Navigation.PushModalAsync(new NavigationPage(new CarQQPreExistingOrNewUserSelectionPage(false))))
			);

		AddToDisposables(
			ViewModel.HomeShouldOpenNewOrExistingUserPage.ObserveOn(SynchronizationContext.Current)
			.Subscribe(async _ =>
				await Navigation.PushModalAsync(new NavigationPage(new HomeQQPreExistingOrNewUserSelectionPage(false))))
			);

		AddToDisposables(
			ViewModel.ShouldOpenSavedQuote.ObserveOn(SynchronizationContext.Current)
				.Subscribe(async (topThreeQuickQuotes) =>
				{
					// If App.RootPage is null, the saved quotes are dropped and no navigation
					// happens.
					App.RootPage?.GoToQuote(topThreeQuickQuotes);
				})
			);

		AddToDisposables(
			ViewModel.ShouldOpenSavedHomeQuote.ObserveOn(SynchronizationContext.Current)
				.Subscribe(async (topThreeQuickQuotes) =>
				{
					App.RootPage?.GoToHomeQuote(topThreeQuickQuotes);
				})
			);

		AddToDisposables(
			ViewModel.ShouldOpenWebBrowser.ObserveOn(SynchronizationContext.Current)
			.Subscribe(async webAboutItem =>
			{
				// Web items go on the modal stack, like the selection pages pushed above.
				await Navigation.OpenUrl(webAboutItem, PageNavigationType.ModalStack, true);
			}));

	}
}
