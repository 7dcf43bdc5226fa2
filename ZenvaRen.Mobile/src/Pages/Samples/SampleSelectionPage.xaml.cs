/*
 * Each time it appears, the page subscribes to its view model's go-back signal and pops itself off
 * the navigation stack when that signal fires.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.ViewModels;

namespace ZenvaRen.Mobile.Pages.Samples;

public partial class SampleSelectionPage: ScrollingPage
{
    public SampleSelectionPage() : base(typeof(NavigationalBaseViewModel))
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        
        // ObserveOn the captured synchronization context runs PopAsync on the context that
        // OnAppearing ran on; the subscription is handed to AddToDisposables.
        AddToDisposables(GetViewModel<NavigationalBaseViewModel>().ShouldGoBack.ObserveOn(SynchronizationContext.Current).Subscribe(_ =>
        {
            Navigation.PopAsync();
        }));
    }
}
