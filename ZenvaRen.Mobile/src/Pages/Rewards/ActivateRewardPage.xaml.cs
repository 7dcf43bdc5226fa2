/*
 * Hosts a modal page for activating a monthly reward: the constructor hands the given
 * MonthlyRewardViewModel to the page's own view model. On each appearance it subscribes to two
 * view-model streams, registering each subscription through AddToDisposables. ShouldGoBack closes
 * the modal, while ActivateReward closes it and then runs the caller's callback.
 */
using System;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.ViewModels.Rewards;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;

namespace ZenvaRen.Mobile.Pages.Rewards;

public partial class ActivateRewardPage : BaseContentPage
{
  private readonly Action navigateToReward;

  public ActivateRewardPage(Action navigateToReward, MonthlyRewardViewModel monthlyRewardViewModel)
    : base(typeof(ActivateRewardPageViewModel))
  {
    this.navigateToReward = navigateToReward;
    // Assigned before InitializeComponent, so the reward data is already on the view model when
    // the page's markup is loaded.
    ViewModel.MonthlyRewardViewModel = monthlyRewardViewModel;
    InitializeComponent();      
  }

  #region Overrides of PageBase
  protected override string PageName => TrackingEvents.Rewards.ScreenViews.Activate;
  #endregion

  private ActivateRewardPageViewModel ViewModel => GetViewModel<ActivateRewardPageViewModel>();

  protected override void OnAppearing()
  {
    // ObserveOn the context captured here, while OnAppearing runs, so the navigation calls run on
    // that context.
    AddToDisposables(ViewModel.ShouldGoBack.ObserveOn(SynchronizationContext.Current).Subscribe(_ =>
    {
      Navigation.PopModalAsync();
    }));

    AddToDisposables(ViewModel.ActivateReward.ObserveOn(SynchronizationContext.Current).Subscribe(async item =>
    {
      // Awaited so the callback runs only after the modal has finished closing.
      await Navigation.PopModalAsync();
      navigateToReward.Invoke();
    }));

    base.OnAppearing();
  }
}
