/*
 * Shows the rewards list and opens a reward's calendar page when the view model reports a claim.
 * The card template is built in code at construction, and the claim subscription is made in the
 * constructor and again on each reappearance.
 */
using System.Reactive.Linq;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Views;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Rewards;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages.Rewards;

public partial class RewardsListPage : BaseAuthenticatedPage, IMainTabbedPage
{
	public RewardsListPage() : base(typeof(RewardsListPageViewModel))
	{
		InitializeComponent();
		Resources["RewardCardTemplate"] = CreateRewardCardTemplate();
		// As RewardsPage: the subscription exists before the page first appears.
		OnReappearing();
	}

	/// <summary>
	/// Each call adds a new subscription to the disposables, and ObserveOn makes each push run on
	/// the synchronization context current at that time.
	/// </summary>
	protected override void OnReappearing()
	{
		base.OnReappearing();
		// A tapped reward opens its calendar.
		AddToDisposables(GetViewModel<RewardsListPageViewModel>().ShouldGoToClaimPage.ObserveOn(SynchronizationContext.Current)
			.Subscribe(claim => Navigation.PushAsync(new RewardsCalendarPage(claim))));
	}
}
