namespace ZenvaRen.Core.Models.RunningCostsCalculator;

/// <summary>
/// The running costs calculated for a vehicle.
/// </summary>
public class RunningCosts
{
}

/// <summary>
/// Which running cost items the user ticked; stored as JSON.
/// </summary>
public class RunningCostsIsSelectedStates
{
}

/// <summary>
/// One item of the running costs.
/// </summary>
public class RunningCost
{
}

/// <summary>
/// The insurance item, priced by an indicative quote.
/// </summary>
public class InsuranceRunningCost : RunningCost
{
}

/// <summary>
/// The running costs recalculated for a new annual mileage.
/// </summary>
public class RunningCostsAnnualMileageUpdateResult
{
}
