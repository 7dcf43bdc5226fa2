/*
 * Shows an update-required screen. Each URL from its view model opens on the modal stack, and the
 * hardware back button is swallowed so the page cannot be dismissed that way.
 */
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.ViewModels.ErrorPages;
using ZenvaRen.Mobile.Extensions;
using System.Reactive.Linq;

namespace ZenvaRen.Mobile.Pages;

public partial class TimeToUpdateErrorPage : BaseContentPage
{
    #region construction
    public TimeToUpdateErrorPage(TimeToUpdateErrorPageViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();
    } 
    #endregion

    #region override
    protected override string PageName => TrackingEvents.App.ScreenViews.TimeToUpdate;
    #endregion

    #region properties
    private TimeToUpdateErrorPageViewModel ViewModel => GetViewModel<TimeToUpdateErrorPageViewModel>();
    #endregion

    #region lifetime
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // The subscription is created on every appearance and registered with the base page's
        // disposables.
        AddToDisposables(ViewModel.OpenUrl
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async (item) => await this.Navigation.OpenUrl(item, PageNavigationType.ModalStack, true)));
    }
    #endregion

    #region gesture
    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the back press as handled, so the platform does not pop this page.
        return true;
    } 
    #endregion
}
