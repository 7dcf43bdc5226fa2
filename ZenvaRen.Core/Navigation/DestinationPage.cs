namespace ZenvaRen.Core.Navigation;

/// <summary>
/// Where a notification takes the user; parsed by name from push data.
/// </summary>
public enum DestinationPage
{
    None,
    Dashboard,
    Reminders,
    QuickQuote,
    Rewards,
    EnergyGuide,
    VehicleResearcherHistory,
    VehicleResearcherRunningCosts,
    PetrolCalculator,
    BroadbandCalculator,
    EvChargingPoints,
    CarAndVan,
    Home,
    Travel,
    Bike,
    Pet
}
