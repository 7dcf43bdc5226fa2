/*
 * Shows a vehicle's history details and reacts to its view model's signals. The vehicle is handed
 * to the view model at construction, and each appearance subscribes three streams through
 * AddToDisposables: close the modal, switch section, or open a valuation link.
 */
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.ViewModels.VehicleResearcher;
using ZenvaRen.Mobile.Extensions;
using System.Threading;
using System.Reactive.Linq;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher;

public class VehicleHistoryVehicleResearcherBasePage : ScrollingPage
{
    protected override string PageName => TrackingEvents.VehicleHistory.ScreenViews.VehicleHistoryDetailsPage;

    public VehicleHistoryVehicleResearcherBasePage(ZenvaRen.Core.Models.Vehicle vehicle) : base(typeof(VehicleHistoryVehicleResearcherViewModel))
    {
        // The vehicle must be set here, because the running costs switch converts it back to a
        // model.
        GetViewModel<VehicleHistoryVehicleResearcherViewModel>().CreateVehicleViewModel(vehicle);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        AddToDisposables(GetViewModel<VehicleHistoryVehicleResearcherViewModel>().ShouldClose.Subscribe(_ =>
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Navigation.PopModalAsync();
            });
        }));

        AddToDisposables(GetViewModel<VehicleHistoryVehicleResearcherViewModel>().ShouldSwitchVehicleResearcherSection.Subscribe(vehicleResearcherSection =>
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                if (vehicleResearcherSection == Core.Navigation.VehicleResearcherSection.RunningCosts)
                {
                    await Navigation.PushAsync(new RunningCostsVehicleResearcherPage(GetViewModel<VehicleHistoryVehicleResearcherViewModel>().VehicleViewModel.ConvertToModel()), false);
                    // Removing this page after the push lets the new page take its place, so going
                    // back skips it.
                    Navigation.RemovePage(this);
                }
                else
                {
                    // Any other section just scrolls this page to the top.
                    ScrollView.ScrollToAsync(0, 0, true);
                }
            });
        }));

        // The context is captured when subscribing, so URLs open on OnAppearing's context.
        AddToDisposables(GetViewModel<VehicleHistoryVehicleResearcherViewModel>().ShouldGetVehicleValuation.ObserveOn(SynchronizationContext.Current).Subscribe(async item =>
        {
            await Navigation.OpenUrl(item, PageNavigationType.ModalStack, true);
        }));
    }
}
