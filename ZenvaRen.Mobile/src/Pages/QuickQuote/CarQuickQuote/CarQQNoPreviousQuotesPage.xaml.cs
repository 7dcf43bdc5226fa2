/*
 * Connects a scrolling page to its view model and, each time the page appears, turns the view
 * model's go-back, close and open-url signals into navigation calls; each subscription is handed
 * to the base class through AddToDisposables.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.ViewModels.QuickQuote.CarQuickQuote;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Views.Common;

namespace ZenvaRen.Mobile.Pages.QuickQuote.CarQuickQuote;

public partial class CarQQNoPreviousQuotesPage : ScrollingPage
{
    public CarQQNoPreviousQuotesPage() : base(typeof(CarQQNoPreviousQuotesPageViewModel))
    {
        InitializeComponent();
    }

    /// <inheritdoc />
    protected override string PageName => TrackingEvents.CarQuickQuote.ScreenViews.NoPreviousQuotes;

    private CarQQNoPreviousQuotesPageViewModel ViewModel => GetViewModel<CarQQNoPreviousQuotesPageViewModel>();

    /// <inheritdoc />
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // ObserveOn posts each signal to the context current during OnAppearing, so navigation
        // runs where the page was shown.
        AddToDisposables(ViewModel.ShouldGoBack
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async _ => await Navigation.PopAsync()));

        // Close pops the modal stack, while go-back pops the regular page stack.
        AddToDisposables(ViewModel.ShouldClose
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async _ => await Navigation.PopModalAsync()));

        // Each emitted item is opened through modal navigation.
        AddToDisposables(ViewModel.OpenUrl
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async item => await Navigation.OpenUrl(item, modalNavigation: true)));
    }
}
