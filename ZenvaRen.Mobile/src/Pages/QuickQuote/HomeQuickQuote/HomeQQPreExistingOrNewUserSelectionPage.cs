/*
 * Turns the view model's signals for the existing-or-new-user choice into navigation. Each time
 * the page appears, it subscribes to the go-back, close, open-website and existing-user streams
 * and maps them to a pop, a modal pop, a URL opened on the modal stack, or a push of the request
 * page.
 */
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.ViewModels.QuickQuote.HomeQuickQuote;
using ZenvaRen.Mobile.Extensions;
using System.Reactive.Linq;

namespace ZenvaRen.Mobile.Pages.QuickQuote.HomeQuickQuote;

public partial class HomeQQPreExistingOrNewUserSelectionPage : ScrollingPage
{
    protected override string PageName => TrackingEvents.HomeQuickQuote.ScreenViews.ExistingOrNewUser;
    private HomeQQPreExistingOrNewUserSelectionPageViewModel ViewModel => GetViewModel<HomeQQPreExistingOrNewUserSelectionPageViewModel>();

    public HomeQQPreExistingOrNewUserSelectionPage(bool includeBackNavigationalArrow = false) : base(typeof(HomeQQPreExistingOrNewUserSelectionPageViewModel))
    {
        ((HomeQQPreExistingOrNewUserSelectionPageViewModel)ViewModel).BackArrowIsVisible = includeBackNavigationalArrow;

        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // ObserveOn captures the synchronization context of the thread running OnAppearing, so
        // each navigation call runs there rather than on whichever thread emits.
        AddToDisposables(ViewModel.ShouldGoBack.ObserveOn(SynchronizationContext.Current).Subscribe(async (_) =>
        {
            await Navigation.PopAsync();
        }));

        AddToDisposables(ViewModel.ShouldClose.ObserveOn(SynchronizationContext.Current).Subscribe(async (_) =>
        {
            await Navigation.PopModalAsync();
        }));

        AddToDisposables(ViewModel.ShouldGoToWebsite.ObserveOn(SynchronizationContext.Current).Subscribe(async (WebAboutItem webAboutItem) =>
        {
            await Navigation.OpenUrl(webAboutItem, PageNavigationType.ModalStack, true);
        }));

        AddToDisposables(ViewModel.ShouldGoToExistingUserPage.ObserveOn(SynchronizationContext.Current).Subscribe(async (string email) =>
        {
            // The email that the view model emits is passed on to the request page.
            await Navigation.PushAsync(new HomeQQRequestPage(email, true, true));
        }));
    }
}
