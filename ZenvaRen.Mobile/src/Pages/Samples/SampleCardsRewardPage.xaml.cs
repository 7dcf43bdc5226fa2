/*
 * Each time it appears, the page subscribes to its view model's back and call-to-action streams,
 * popping itself or opening the emitted URL modally from the app's root page.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.ViewModels.Samples;
using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.Pages.Samples;

public partial class SampleCardsRewardPage : ScrollingPage
{
    public SampleCardsRewardPage() : base(typeof(SampleCardsPageViewModel))
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Observing on the context captured here runs navigation on the appearing thread;
        // subscriptions go to the page's disposables.
        AddToDisposables(GetViewModel<SampleCardsPageViewModel>().ShouldGoBack
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => Navigation.PopAsync()));

        // A null root page silently drops the URL.
        AddToDisposables(GetViewModel<SampleCardsPageViewModel>().GoToCTA
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(url => App.RootPage?.Navigation.OpenUrl(url, PageNavigationType.ModalStack, true)));
    }
}
