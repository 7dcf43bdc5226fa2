/*
 * Shows the view for a reward claim that cannot be redeemed, building its view model from the
 * claim and the monthly reward. Each time the page appears it subscribes to the view model's
 * go-back and open-URL streams, registering both subscriptions through AddToDisposables.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Rewards;
using Microsoft.Maui.Controls.Xaml;
using ZenvaRen.Core.Models;
using ZenvaRen.Mobile.Extensions;
using Microsoft.Maui.Controls.Shapes;
using System;
using System.Threading;
using Microsoft.Maui.ApplicationModel;

namespace ZenvaRen.Mobile.Pages.Rewards
{
    /// <summary>
    ///     Represents the redemption unavailable page.
    /// </summary>
    public partial class RewardsRedemptionUnavailablePage : BaseAuthenticatedPage
    {
        /// <summary>
        ///     Creates an instance of <see cref="RewardsRedemptionUnavailablePage" />.
        /// </summary>
        public RewardsRedemptionUnavailablePage(RewardClaimViewModel rewardClaim, MonthlyRewardViewModel monthlyRewardViewModel) : base(new RewardsRedemptionUnavailablePageViewModel(rewardClaim, monthlyRewardViewModel))
        {
            InitializeComponent();
        }


        protected override string PageName => TrackingEvents.Rewards.ScreenViews.RedemptionUnavailable;
        
        /// <summary>
        /// Returns the view model handed to the base constructor, typed as the
        /// redemption-unavailable view model.
        /// </summary>
        private RewardsRedemptionUnavailablePageViewModel ViewModel => GetViewModel<RewardsRedemptionUnavailablePageViewModel>();

        /// <summary>
        /// ObserveOn captures the synchronization context current when this runs, so the pop
        /// happens there; URL opening is instead marshalled explicitly to the main thread.
        /// </summary>
        protected override void OnAppearing()
        {
            // Close page on back
            AddToDisposables(ViewModel.ShouldGoBack.ObserveOn(SynchronizationContext.Current).Subscribe(_ => Navigation.PopAsync()));
            
            // Open URL
            AddToDisposables(ViewModel.OpenUrl.Subscribe(webAboutItem => MainThread.BeginInvokeOnMainThread(async () => await Navigation.OpenUrl(webAboutItem, PageNavigationType.ModalStack, true))));

            // The base handler runs only after both subscriptions are registered.
            base.OnAppearing();
        }
        
    }
}
