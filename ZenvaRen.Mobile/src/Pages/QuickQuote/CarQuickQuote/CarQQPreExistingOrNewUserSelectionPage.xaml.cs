/*
 * Asks, on the car quick-quote flow, whether the user is existing or new: the constructor sets
 * back-arrow visibility on the view model, and each time the page appears it turns view model
 * signals into going back, closing the modal, opening a URL, or pushing the request page with an
 * email.
 */
using System;
using System.Reactive.Linq;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.ViewModels.QuickQuote.CarQuickQuote;
using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.Pages.QuickQuote.CarQuickQuote;

public partial class CarQQPreExistingOrNewUserSelectionPage : ScrollingPage
{
    public CarQQPreExistingOrNewUserSelectionPage(bool includeBackNavigationalArrow = false)
        : base(typeof(CarQQPreExistingOrNewUserSelectionPageViewModel))
    {
        // The view model comes from the base constructor, so the flag is set before
        // InitializeComponent builds the page content.
        ViewModel.BackArrowIsVisible = includeBackNavigationalArrow;

        InitializeComponent();
    }
    
    /// <inheritdoc />
    protected override string PageName => TrackingEvents.CarQuickQuote.ScreenViews.ExistingOrNewUser;

    /// <summary>
    /// Resolved through GetViewModel on every access rather than stored in a field.
    /// </summary>
    private CarQQPreExistingOrNewUserSelectionPageViewModel ViewModel => GetViewModel<CarQQPreExistingOrNewUserSelectionPageViewModel>();
    
    /// <inheritdoc />
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Each handler runs on the synchronization context that is current while OnAppearing
        // executes, and every subscription is handed to AddToDisposables.
        AddToDisposables(ViewModel.ShouldGoBack.ObserveOn(SynchronizationContext.Current!).Subscribe(async _ => await Navigation.PopAsync()));
        AddToDisposables(ViewModel.ShouldClose.ObserveOn(SynchronizationContext.Current!).Subscribe(async _ => await Navigation.PopModalAsync()));
        AddToDisposables(ViewModel.OpenUrl.ObserveOn(SynchronizationContext.Current!).Subscribe(async item => await Navigation.OpenUrl(item, PageNavigationType.ModalStack, true)));
        // The emitted email goes to CarQQRequestPage, which is pushed onto the normal navigation
        // stack rather than the modal one.
        AddToDisposables(ViewModel.ShouldGoToExistingUserPage.ObserveOn(SynchronizationContext.Current!).Subscribe(async email => await Navigation.PushAsync(new CarQQRequestPage(email, true, true))));
    }
}
