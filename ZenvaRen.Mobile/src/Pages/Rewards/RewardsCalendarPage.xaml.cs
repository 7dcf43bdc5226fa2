/*
 * Shows the rewards calendar for a reward claim and turns the view model's observable signals into
 * navigation. Each time the page appears, it subscribes to signals for going back, activating a
 * monthly reward and opening links, and registers each subscription through AddToDisposables. When
 * a reward is activated, its status decides which page opens.
 */
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.ViewModels.Rewards;
using ZenvaRen.Mobile.Extensions;
using System.Reactive.Linq;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Rewards;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.Behaviors;
using ZenvaRen.Mobile.UIComponents.Cards;
using ZenvaRen.Mobile.UIComponents.Core;
using ZenvaRen.Mobile.Views.Common;
using FFImageLoading.Maui;
using ZenvaRen.Mobile.UIComponents.Images;
using FlexLayout = Microsoft.Maui.Controls.FlexLayout;
using ZenvaRen.Mobile.UIComponents.Icons;

namespace ZenvaRen.Mobile.Pages.Rewards;

public partial class RewardsCalendarPage : BaseAuthenticatedPage
{
    protected override string PageName => TrackingEvents.Rewards.ScreenViews.Calendar;

    RewardsCalendarPageViewModel ViewModel => GetViewModel<RewardsCalendarPageViewModel>();

    public RewardsCalendarPage(RewardClaimViewModel rewardClaim) : base(new RewardsCalendarPageViewModel(rewardClaim))
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        // Observing on the context captured in OnAppearing runs the navigation on the UI thread
        // that raised appearance.
        AddToDisposables(ViewModel.ShouldGoBack.ObserveOn(SynchronizationContext.Current!).Subscribe(_ => 
            Navigation.PopAsync()));

        AddToDisposables(ViewModel.ActivateReward.ObserveOn(SynchronizationContext.Current!).Subscribe(monthlyRewardViewModel =>
        {
            // Wrapped as an action so it can be handed to the activation modal to invoke, while
            // already redeemed rewards run it directly.
            var redeemRewardAction = new Action(() => Navigation.PushAsync(new RewardsRedemptionPage(ViewModel.RewardClaim, monthlyRewardViewModel)));
            switch (monthlyRewardViewModel.Status)
            {
                case MonthlyRewardStatus.ReadyToActivate:
                    Navigation.PushSemiTransparentModalAsync(new ActivateRewardPage(redeemRewardAction, monthlyRewardViewModel), true);
                    break;
                case MonthlyRewardStatus.Redeemed:
                    redeemRewardAction.Invoke();
                    break;
                // Every other status opens the unavailable page instead of the redemption page.
                default:
                    Navigation.PushAsync(new RewardsRedemptionUnavailablePage(ViewModel.RewardClaim, monthlyRewardViewModel));
                    break;
            }
        }));

        // This handler has no ObserveOn, so it moves to the main thread itself before navigating.
        AddToDisposables(ViewModel.OpenUrl.Subscribe(webAboutItem =>
            MainThread.BeginInvokeOnMainThread(async () => await Navigation.OpenUrl(webAboutItem, PageNavigationType.ModalStack, true))));
        
        base.OnAppearing();
    }
}
