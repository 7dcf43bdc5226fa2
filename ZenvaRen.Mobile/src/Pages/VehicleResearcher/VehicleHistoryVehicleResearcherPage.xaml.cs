/*
 * Shows a vehicle's history and reacts to view-model requests on the UI synchronization context:
 * one request pushes the MOT history page, another presents a semi-transparent confirmation whose
 * confirm callback runs the supplied delete action before closing modals. Subscriptions go through
 * AddToDisposables, and the hardware back button is routed to the view model's close command.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.VehicleResearcher;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Pages.MyProducts;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher;

public partial class VehicleHistoryVehicleResearcherPage : VehicleHistoryVehicleResearcherBasePage
{
    public VehicleHistoryVehicleResearcherPage(Core.Models.Vehicle vehicle) : base(vehicle)
    {
        InitializeComponent();
    }

    private VehicleHistoryVehicleResearcherViewModel ViewModel => GetViewModel<VehicleHistoryVehicleResearcherViewModel>();

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // MOT History
        AddToDisposables(ViewModel.ShouldGetFullMotHistory
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async _ => await Navigation.PushAsync(new MotHistoryPage(ViewModel.VehicleViewModel))));

        // Prompt to remove this product.
        AddToDisposables(ViewModel.ShouldOpenDeleteFromMyProductsConfirmation
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async deleteAction =>
            {
                await PresentSemiTransparentModalPage(new RemoveFromMyProductsConfirmationPage(
                    async () => // On remove confirmation action
                    {
                        deleteAction.Invoke();

                        // When the first pushed modal is a navigation page rooted at
                        // ViewProductPage, the whole modal stack is unwound so the user leaves the
                        // removed product's view; otherwise only the confirmation modal is popped.
                        if (Navigation.ModalStack[0] is NavigationPage { RootPage: ViewProductPage })
                        {
                            await Navigation.UnwindModalStackToRoot();
                        }
                        else
                        {
                            await Navigation.PopModalAsync();
                        }
                    },
                    async () => // On remove cancelation action
                    {
                        await Navigation.PopModalAsync();
                    }, ViewModel.VehicleViewModel.Registration));
            }));
    }

    protected override bool OnBackButtonPressed()
    {
        ViewModel.CloseCommand.Execute();
        // Returning true marks the press as handled, so default back navigation does not run and
        // closing is left to CloseCommand.
        return true;
    }
}
