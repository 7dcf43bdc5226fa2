/*
 * Gives the vehicle search flow for viewing a product. Registrations resolve through the
 * monitorable factory's GetOrCreate, and the success page depends on the requested section. It
 * reports the same in-progress screen name as the researcher flow, and ShowRatingAlert does
 * nothing, so this flow never raises a rating prompt.
 */
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Mobile.Pages.VehicleResearcher;

namespace ZenvaRen.Mobile.Strategies;

public class ViewProductVehicleSearchStrategy : IVehicleSearchStrategy
{
    private readonly IMonitorableFactory<string, Vehicle> vehicleMonitorableFactory;
    private readonly IFactory<Page, Vehicle> vehicleResearcherPageFactory;

    public ViewProductVehicleSearchStrategy(IMonitorableFactory<string, Vehicle> vehicleMonitorableFactory, IFactory<Page, Vehicle> vehicleResearcherPageFactory)
    {
        this.vehicleMonitorableFactory = vehicleMonitorableFactory;
        this.vehicleResearcherPageFactory = vehicleResearcherPageFactory;
    }

    public IMonitorable<Vehicle> Monitorable(string registration)
    {
        return vehicleMonitorableFactory.GetOrCreate(registration);
    }

    public Page SuccessPage(Vehicle vehicle, VehicleResearcherSection section)
    {
        // Value opens the vehicle history page and RunningCosts opens the running costs page, both
        // constructed directly. Any other section falls through to the factory-built page.
        switch (section)
        {
            case VehicleResearcherSection.Value:
                return new VehicleHistoryVehicleResearcherPage(vehicle);
            case VehicleResearcherSection.RunningCosts:
                return new RunningCostsVehicleResearcherPage(vehicle);
        }

        return vehicleResearcherPageFactory.Create(vehicle);
    }

    public string InProgressAnalyticsPageName()
    {
        return TrackingEvents.VehicleResearcher.ScreenViews.VehicleResearcherInProgress;
    }

    public void ShowRatingAlert()
    {
        // not needed
    }
}
