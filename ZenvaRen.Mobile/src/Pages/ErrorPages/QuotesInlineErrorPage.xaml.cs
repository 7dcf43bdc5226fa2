/*
 * Shows an error inside the quotes tab's navigation stack rather than as a modal. View-model
 * streams are subscribed on each appearance: going back pops this page, and website requests open
 * on the modal stack.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.ViewModels.ErrorPages;
using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.Pages.ErrorPages;

/// <summary>
/// The quotes tab's error, shown in the tab: "try again" goes back to the quotes.
/// </summary>
public partial class QuotesInlineErrorPage : BaseContentPage
{
    public QuotesInlineErrorPage(BaseErrorPageViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();
    }

    private BaseErrorPageViewModel ViewModel => GetViewModel<BaseErrorPageViewModel>();

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Pops without animation from the tab's own stack, since this page is pushed there rather
        // than shown modally.
        AddToDisposables(ViewModel.ShouldGoBack
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => Navigation.PopAsync(false)));

        AddToDisposables(ViewModel.ShouldContinueToWebsite
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async item => await Navigation.OpenUrl(item, PageNavigationType.ModalStack, true)));
    }
}
