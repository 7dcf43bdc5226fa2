/*
 * Binds the quick-quote sample page to SampleCardsPageViewModel; on each appearance it subscribes
 * to the view model's go-back and call-to-action streams, popping this page or opening a URL
 * modally.
 */
using ZenvaRen.Core.ViewModels.Samples;
using ZenvaRen.Mobile.Extensions;
using System.Reactive.Linq;

namespace ZenvaRen.Mobile.Pages.Samples;

public partial class SampleCardsQuickQuotePage : ScrollingPage
{
    public SampleCardsQuickQuotePage() : base(typeof(SampleCardsPageViewModel))
    {
        InitializeComponent();

    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // ObserveOn with the captured SynchronizationContext runs navigation on the page's
        // context.
        AddToDisposables(GetViewModel<SampleCardsPageViewModel>().ShouldGoBack
            .ObserveOn(SynchronizationContext.Current!)
            .Subscribe(_ =>
            {
                Navigation.PopAsync();
            }));

        // Navigation goes through the app's root page, not this page; nothing opens when RootPage
        // is null.
        AddToDisposables(GetViewModel<SampleCardsPageViewModel>().GoToCTA
        .ObserveOn(SynchronizationContext.Current!)
        .Subscribe(url => {
            // Open in modal
            App.RootPage?.Navigation.OpenUrl(url, PageNavigationType.ModalStack);
        }));
    }
}
