/*
 * Sample page whose view model is built from the given policy type; each time the page appears it
 * subscribes to the view model's ShouldGoBack stream and pops itself from navigation when that
 * stream emits.
 */
namespace ZenvaRen.Mobile.Pages.Samples;

using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.Samples;
using Microsoft.Maui.Controls;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;

public partial class SampleCardsDashboardRemindersPage : ScrollingPage
{
    public SampleCardsDashboardRemindersPage(PolicyType policyType) : base(new SampleDashboardReminderCardsPageViewModel(policyType))
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // The context is captured when OnAppearing runs, so each ShouldGoBack value is delivered
        // through it before the pop; the emitted value is ignored.
        this.AddToDisposables(this.GetViewModel<SampleDashboardReminderCardsPageViewModel>()
                .ShouldGoBack
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ =>
                {
                    this.Navigation.PopAsync();
                }));
    }
}
