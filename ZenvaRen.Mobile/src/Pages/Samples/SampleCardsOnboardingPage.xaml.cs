/*
 * Binds an onboarding sample page to its view model and pops the page off the navigation stack
 * whenever the view model's ShouldGoBack stream emits.
 */
using System.Reactive;
using System.Reactive.Linq;
using ZenvaRen.Core.ViewModels.Samples;
using ZenvaRen.Mobile.UIComponents.Cards.Converters;
using ZenvaRen.Mobile.Views.Common;

namespace ZenvaRen.Mobile.Pages.Samples;

public partial class SampleCardsOnboardingPage : ScrollingPage
{
    public SampleCardsOnboardingPage() : base(new SampleCardsOnboardingPageViewModel())
    {
        InitializeComponent();
    }
    
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // The current context is captured as the page appears, so pops run on that thread; the
        // subscription is handed to the page's disposables.
        AddToDisposables(GetViewModel<SampleCardsOnboardingPageViewModel>().ShouldGoBack
            .ObserveOn(SynchronizationContext.Current!)
            .Subscribe(_ =>
            {
                Navigation.PopAsync();
            }));
    }
}
