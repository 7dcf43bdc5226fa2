using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.VehicleResearcher;

namespace ZenvaRen.Core.Services;

/// <summary>
/// Once per install, turns the vehicles saved before My Products into car products. Runs when
/// created at start-up.
/// </summary>
public class MyProductsMigrationService
{
    private readonly IAppConfig appConfig;
    private readonly IRepository<PreMyProductsMigrationVehicle> vehicleRepository;
    private readonly IRepository<Policy> policyRepository;

    public MyProductsMigrationService(IAppConfig appConfig, IRepository<PreMyProductsMigrationVehicle> vehicleRepository,
        IRepository<Policy> policyRepository)
    {
        this.appConfig = appConfig;
        this.vehicleRepository = vehicleRepository;
        this.policyRepository = policyRepository;
        _ = Migrate();
    }

    private async Task Migrate()
    {
        if (appConfig.HasCompletedMigrationToMyProducts)
        {
            return;
        }

        var registrations = policyRepository.GetAll().Select(policy => policy.Registration).ToHashSet();
        foreach (var vehicle in vehicleRepository.GetAll().Where(vehicle => !registrations.Contains(vehicle.Registration)))
        {
            await policyRepository.Add(new Policy { Id = Guid.NewGuid().ToString(), PolicyType = PolicyType.Car, Registration = vehicle.Registration });
        }

        appConfig.HasCompletedMigrationToMyProducts = true;
    }
}

/// <summary>
/// Drops the quick quotes kept in the old shape, which the app no longer shows; the top-three
/// stores hold the quotes now. Runs when created at start-up.
/// </summary>
public class QuickQuoteMigrationService
{
    public QuickQuoteMigrationService(IRepository<DeprecatedQuote> deprecatedQuoteRepository)
    {
        if (deprecatedQuoteRepository.GetAll().Count > 0)
        {
            _ = deprecatedQuoteRepository.Clear();
        }
    }
}

/// <summary>
/// Marks the move of saved addresses into their own store as done. The store they were kept in
/// before is not part of this code, so there is nothing to carry over.
/// </summary>
public class SavedAddressMigrationService
{
    public SavedAddressMigrationService(IAppConfig appConfig)
    {
        appConfig.HasMigratedSavedAddressesToOwnRepository = true;
    }
}

/// <summary>
/// Cuts the recently researched list down to its capacity; older versions kept more. Runs when
/// created at start-up.
/// </summary>
public class ExcessVehicleResearcherDeletionService
{
    public ExcessVehicleResearcherDeletionService(IRepository<VehicleResearcherItem> vehicleResearcherRepository)
    {
        _ = Delete(vehicleResearcherRepository);
    }

    private static async Task Delete(IRepository<VehicleResearcherItem> repository)
    {
        foreach (var item in repository.GetAll().Skip(repository.GetCapacity()))
        {
            await repository.Remove(item);
        }
    }
}

/// <summary>
/// Deletes saved vehicle details that neither a product nor the recently researched list refers
/// to any more. Runs when created at start-up, once the vehicles saved before My Products have
/// become products.
/// </summary>
public class OrphanedVehicleDeletionService
{
    public OrphanedVehicleDeletionService(IAppConfig appConfig, IRepository<Vehicle> vehicleRepository,
        IRepository<VehicleResearcherItem> vehicleResearcherRepository, IRepository<Policy> policyRepository)
    {
        if (!appConfig.HasCompletedMigrationToMyProducts)
        {
            return;
        }

        var used = policyRepository.GetAll().Select(policy => policy.Registration)
            .Concat(vehicleResearcherRepository.GetAll().Select(item => item.Registration))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        _ = Delete(vehicleRepository, vehicleRepository.GetAll().Where(vehicle => !used.Contains(vehicle.Registration)).ToList());
    }

    private static async Task Delete(IRepository<Vehicle> repository, IList<Vehicle> vehicles)
    {
        foreach (var vehicle in vehicles)
        {
            await repository.Remove(vehicle);
        }
    }
}
