/*
 * Page driven by three view model signals: going back pops it from the navigation stack, closing
 * pops the modal it sits in, and a URL opens with modal navigation.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.ViewModels.QuickQuote.HomeQuickQuote;
using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.Pages.QuickQuote.HomeQuickQuote;

/// <summary>
/// Shown to a signed-in user with no previous quotes: a home quick quote needs a full quote first.
/// </summary>
public partial class HomeQQNoPreviousQuotesPage : ScrollingPage
{
    public HomeQQNoPreviousQuotesPage() : base(typeof(HomeQQNoPreviousQuotesPageViewModel))
    {
        InitializeComponent();
    }

    private HomeQQNoPreviousQuotesPageViewModel ViewModel => GetViewModel<HomeQQNoPreviousQuotesPageViewModel>();

    /// <inheritdoc />
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // These subscriptions are made each time the page appears and go to AddToDisposables.
        // ObserveOn with the context captured here runs each navigation call back on the thread
        // OnAppearing ran on.
        AddToDisposables(ViewModel.ShouldGoBack
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async _ => await Navigation.PopAsync()));

        AddToDisposables(ViewModel.ShouldClose
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async _ => await Navigation.PopModalAsync()));

        AddToDisposables(ViewModel.OpenUrl
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async item => await Navigation.OpenUrl(item, modalNavigation: true)));
    }
}
