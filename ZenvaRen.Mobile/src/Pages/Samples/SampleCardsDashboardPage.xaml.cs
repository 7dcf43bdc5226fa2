/*
 * Code-behind for a dashboard page bound to SampleCardsPageViewModel. Each time the page appears,
 * it subscribes to three view-model streams and turns their events into navigation: going back,
 * opening a URL modally from the root page, or pushing a reminders page.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.ViewModels.Samples;
using ZenvaRen.Core.Models;
using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.Pages.Samples;

public partial class SampleCardsDashboardPage : ScrollingPage
{
    public SampleCardsDashboardPage() : base(typeof(SampleCardsPageViewModel))
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // ObserveOn with the current context delivers each event on the thread that ran
        // OnAppearing, so navigation calls run there.
        AddToDisposables(
            GetViewModel<SampleCardsPageViewModel>()
                .ShouldGoBack
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ => Navigation.PopAsync()));

        // When App.RootPage is null, the URL is silently not opened.
        AddToDisposables(
            GetViewModel<SampleCardsPageViewModel>()
                .GoToCTA
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(url => App.RootPage?.Navigation.OpenUrl(url, PageNavigationType.ModalStack, true)));

        AddToDisposables(
            GetViewModel<SampleCardsPageViewModel>()
                .GoToReminderType
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(policyType =>
                {
                    // Each event pushes a new reminders page built from the received policy type.
                    Navigation.PushAsync(new SampleCardsDashboardRemindersPage(policyType));
                }));
    }
}
