/*
 * Shows a sample header page; each time it appears, it subscribes to its view model's go-back
 * signal and pops the top page off the navigation stack.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.UIComponents.Headers;
using ZenvaRen.Mobile.UIComponents.Steppers;

namespace ZenvaRen.Mobile.Pages.Samples;

public partial class SampleHeadersPage : ScrollingPage
{
    public SampleHeadersPage() : base(typeof(NavigationalBaseViewModel))
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        
        // Each signal is delivered on the context that is current in OnAppearing, so PopAsync runs
        // there; the subscription goes to the page's disposables.
        AddToDisposables(GetViewModel<NavigationalBaseViewModel>()
            .ShouldGoBack
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => Navigation.PopAsync()));
    }
}
