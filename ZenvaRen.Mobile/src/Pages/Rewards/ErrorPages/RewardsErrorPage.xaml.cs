/*
 * Shows the rewards error screen and turns two observable signals from the error view model into
 * navigation. A go-back signal pops this page without animation, and a website signal opens the
 * given URL on the modal stack. The subscriptions are made each time the page appears and are
 * handed to the base page's disposables.
 */
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.ViewModels.ErrorPages;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.UIComponents.Pages;
using ZenvaRen.Mobile.Views.Common;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Reactive.Linq;

namespace ZenvaRen.Mobile.Pages.Rewards.ErrorPages;

public partial class RewardsErrorPage : BaseContentPage
{
    #region construction
    public RewardsErrorPage(BaseErrorPageViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();
    } 
    #endregion

    #region override
    protected override string PageName => TrackingEvents.Rewards.ScreenViews.RewardsListPageError;
    #endregion

    #region properties
    private BaseErrorPageViewModel ViewModel => GetViewModel<BaseErrorPageViewModel>();
    #endregion

    #region lifetime
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Callbacks are marshalled onto the synchronization context that is current when the page
        // appears, so navigation runs there rather than on the thread that emits.
        AddToDisposables(ViewModel.ShouldGoBack
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => Navigation.PopAsync(false)));

        AddToDisposables(ViewModel.ShouldContinueToWebsite
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async (item) => await Navigation.OpenUrl(item, PageNavigationType.ModalStack, true)));
    }
    #endregion
}
