/*
 * Backs the reward redemption screen by building a page view model from the claim and monthly
 * reward, then, on each appearance, turning that view model's streams into navigation: going back,
 * opening a link modally, or showing a semi-transparent error modal.
 */
using ZenvaRen.Core.ViewModels.Rewards;
using ZenvaRen.Core.Analytics;
using Microsoft.Maui.ApplicationModel;
using ZenvaRen.Core;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.Models;
using ZenvaRen.Mobile.Pages.ErrorPages;
using ZenvaRen.Core.ViewModels.ErrorPages;
using System.Reactive.Linq;

namespace ZenvaRen.Mobile.Pages.Rewards;

public partial class RewardsRedemptionPage : BaseAuthenticatedPage
{
    public RewardsRedemptionPage(RewardClaimViewModel rewardClaim, MonthlyRewardViewModel monthlyRewardViewModel) : base(new RewardsRedemptionPageViewModel(rewardClaim, monthlyRewardViewModel))
    {
        InitializeComponent();
    }

    protected override string PageName => TrackingEvents.Rewards.ScreenViews.Redemption;

    private RewardsRedemptionPageViewModel ViewModel => GetViewModel<RewardsRedemptionPageViewModel>();

    protected override void OnAppearing()
    {
        // The synchronization context captured in OnAppearing is the UI one, so PopAsync runs on
        // the UI thread.
        AddToDisposables(ViewModel.ShouldGoBack.ObserveOn(SynchronizationContext.Current).Subscribe(_ => Navigation.PopAsync()));

        AddToDisposables(ViewModel.OpenUrl.Subscribe(webAboutItem =>
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.OpenUrl(webAboutItem, PageNavigationType.ModalStack, true);
            });
        }));

        AddToDisposables(ViewModel.ShouldShowError.ObserveOn(SynchronizationContext.Current).Subscribe((webAboutItem) =>
        {
            // The error page is given Navigation.PopAsync as its callback.
            Navigation.PushSemiTransparentModalAsync(new GenericModalErrorPage(new BaseErrorPageViewModel(webAboutItem: webAboutItem), () => Navigation.PopAsync()), true);
        }));

        base.OnAppearing();
    }
}
