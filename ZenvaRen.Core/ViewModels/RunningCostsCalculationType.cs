namespace ZenvaRen.Core.ViewModels;

/// <summary>
/// How running costs are shown. Stored as a number, so the order of the values must not change.
/// </summary>
public enum RunningCostsCalculationType
{
    Initial,
    Annual,
    Monthly,
    MonthlyMileage
}
