namespace ZenvaRen.Core.Models.RunningCostsCalculator;

/// <summary>
/// The running costs calculated for a vehicle.
/// </summary>
public class RunningCosts
{
    public int AnnualMileage { get; set; }

    public RunningCost Fuel { get; set; }

    public RunningCost Mot { get; set; }

    public RunningCost Tax { get; set; }

    public RunningCost Service { get; set; }

    /// <summary>
    /// What the vehicle loses in value.
    /// </summary>
    public RunningCost DropInValue { get; set; }

    public RunningCost Finance { get; set; }

    /// <summary>
    /// The amount the finance cost assumes is borrowed.
    /// </summary>
    public double EstimatedFinanceAmount { get; set; }
}

/// <summary>
/// Which running cost items the user ticked; stored as JSON.
/// </summary>
public class RunningCostsIsSelectedStates
{
    public bool Fuel { get; set; } = true;

    public bool Mot { get; set; } = true;

    public bool Tax { get; set; } = true;

    public bool Service { get; set; } = true;

    public bool DropInValue { get; set; } = true;

    public bool Finance { get; set; } = true;
}

/// <summary>
/// One item of the running costs.
/// </summary>
public class RunningCost
{
    /// <summary>
    /// A month.
    /// </summary>
    public double Cost { get; set; }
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
    public RunningCosts RunningCosts { get; set; }
}
