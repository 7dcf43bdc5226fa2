/*
 * Gives the vehicle search flow used by the vehicle researcher. Registrations resolve through the
 * monitorable factory's GetOrCreate. A successful search always opens the factory-built page,
 * whatever the section. ShowRatingAlert checks the vehicle repository, then sets a flag on the app
 * config before showing the alert.
 */
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Services;
using ZenvaRen.Mobile.Pages.VehicleResearcher;

namespace ZenvaRen.Mobile.Strategies;

public class VehicleResearcherStrategy : IVehicleSearchStrategy
{
    private readonly IAppConfig appConfig;
    private readonly IRepository<Vehicle> vehicleRepository;
    private readonly IMonitorableFactory<string, Vehicle> vehicleMonitorableFactory;
    private readonly IRatingAlertService ratingAlertService;
    private readonly IFactory<Page, Vehicle> vehicleResearcherPageFactory;

    public VehicleResearcherStrategy(
        IRepository<Vehicle> vehicleRepository,
        IMonitorableFactory<string, Vehicle> vehicleMonitorableFactory,
        IRatingAlertService ratingAlertService,
        IFactory<Page, Vehicle> vehicleResearcherPageFactory,
        IAppConfig appConfig)
    {
        this.appConfig = appConfig;
        this.vehicleRepository = vehicleRepository;
        this.vehicleMonitorableFactory = vehicleMonitorableFactory;
        this.ratingAlertService = ratingAlertService;
        this.vehicleResearcherPageFactory = vehicleResearcherPageFactory;
    }

    public IMonitorable<Vehicle> Monitorable(string registration)
    {
        return vehicleMonitorableFactory.GetOrCreate(registration);
    }

    /// <summary>
    /// The section argument is ignored here, so every section lands on the same page built from the
    /// vehicle.
    /// </summary>
    public Page SuccessPage(Vehicle vehicle, VehicleResearcherSection section)
    {
        return vehicleResearcherPageFactory.Create(vehicle);
    }

    public string InProgressAnalyticsPageName()
    {
        return TrackingEvents.VehicleResearcher.ScreenViews.VehicleResearcherInProgress;
    }

    public void ShowRatingAlert()
    {
        // The alert is raised only when the repository holds at least one vehicle. With an empty
        // repository, neither the config flag nor the alert is touched.
        if (vehicleRepository.GetAll().ToList().Count > 0)
        {
            appConfig.ShouldShowRatingAlert = true;
            ratingAlertService.ShowAlert();
        }
    }
}
