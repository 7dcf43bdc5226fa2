namespace ZenvaRen.Core.Navigation;

/// <summary>
/// Stored as a number, so the order of the values must not change.
/// </summary>
public enum VehicleResearcherSection
{
    Make,
    Value,
    RunningCosts,
    History,
    Running,
    VehicleValuation
}
