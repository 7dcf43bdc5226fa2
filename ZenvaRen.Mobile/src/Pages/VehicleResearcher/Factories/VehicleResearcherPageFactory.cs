using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher.Factories;

/// <summary>
/// Opens a researched vehicle on the section last switched to: its running costs when it has
/// them, otherwise its history.
/// </summary>
public class VehicleResearcherPageFactory : IFactory<Page, Vehicle>
{
    private readonly IAppConfig appConfig;

    public VehicleResearcherPageFactory(IAppConfig appConfig)
    {
        this.appConfig = appConfig;
    }

    public Page Create(Vehicle vehicle) =>
        appConfig.VehicleResearcherSection == VehicleResearcherSection.RunningCosts && vehicle.SupportsRunningCosts()
            ? new RunningCostsVehicleResearcherPage(vehicle)
            : new VehicleHistoryVehicleResearcherPage(vehicle);
}
