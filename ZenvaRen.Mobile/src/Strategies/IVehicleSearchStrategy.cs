using ZenvaRen.Core.Models;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Navigation;

namespace ZenvaRen.Mobile.Strategies;

/// <summary>
/// What a vehicle search does in the flow it was started from.
/// </summary>
public interface IVehicleSearchStrategy
{
    IMonitorable<Vehicle> Monitorable(string registration);

    /// <summary>
    /// The page to show for the found vehicle.
    /// </summary>
    Page SuccessPage(Vehicle vehicle, VehicleResearcherSection section);

    string InProgressAnalyticsPageName();

    void ShowRatingAlert();
}
