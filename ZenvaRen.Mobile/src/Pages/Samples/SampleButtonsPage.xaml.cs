/*
 * Shows the sample buttons page for its view model type, and pops the page off the navigation
 * stack each time that view model's ShouldGoBack emits.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Samples;

namespace ZenvaRen.Mobile.Pages.Samples;

public partial class SampleButtonsPage : ScrollingPage
{
    
    public SampleButtonsPage() : base(typeof(SampleButtonsPageViewModel))
    {
        InitializeComponent();
    }
    
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // ObserveOn the current synchronization context runs PopAsync on the thread that called
        // OnAppearing, and the subscription is passed to AddToDisposables.
        AddToDisposables(this.GetViewModel<NavigationalBaseViewModel>().ShouldGoBack.ObserveOn(SynchronizationContext.Current).Subscribe(_ =>
        {
            Navigation.PopAsync();
        }));
    }
}
