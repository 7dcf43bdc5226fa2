/*
 * Code-behind for a sample cards page: while shown, it turns view model signals into navigating
 * back or opening a URL, and toggles tapped product cards between selected and normal visual
 * states.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.ViewModels.Samples;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.Cards;

namespace ZenvaRen.Mobile.Pages.Samples;

public partial class SampleCardsMyProductsPage
{
    public SampleCardsMyProductsPage() : base(typeof(SampleCardsPageViewModel))
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // ObserveOn the synchronization context captured in OnAppearing so PopAsync runs on the UI
        // thread.
        AddToDisposables(GetViewModel<SampleCardsPageViewModel>().ShouldGoBack.ObserveOn(SynchronizationContext.Current!)
            .Subscribe(_ => Navigation.PopAsync()));

        AddToDisposables(GetViewModel<SampleCardsPageViewModel>().GoToCTA.ObserveOn(SynchronizationContext.Current!)
            .Subscribe(url => App.RootPage?.Navigation.OpenUrl(url)));
    }

    private void ProductSelectionComponent_Tapped(object sender, EventArgs e)
    {
        if (sender is ProductSelection productSelection)
        {
            // Title doubles as the selection flag; any title other than "Unselected" counts as
            // selected, so the tap resets it to "Unselected" and the "Normal" state.
            if (productSelection.Title == "Unselected")
            {
                productSelection.Title = "Selected";
                VisualStateManager.GoToState(productSelection, "Selected");
            }
            else
            {
                productSelection.Title = "Unselected";
                VisualStateManager.GoToState(productSelection, "Normal");
            }
        }
    }
}
