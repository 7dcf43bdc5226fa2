using ZenvaRen.Core.Models.RunningCostsCalculator;

namespace ZenvaRen.Core.Models;

/// <summary>
/// A vehicle the user saved or looked up; stored as JSON keyed by Registration.
/// </summary>
public class Vehicle
{
    public string Registration { get; set; }

    /// <summary>
    /// The vehicle category code from the tax record, e.g. "M1" for a car or "L3" for a motorcycle.
    /// </summary>
    public string TypeApproval { get; set; }

    public Validity Validity { get; set; }

    public RunningCosts RunningCosts { get; set; }

    public Vehicle Clone() => (Vehicle)MemberwiseClone();

    /// <summary>
    /// Running costs are calculated for everything but motorcycles and mopeds (category L); a
    /// vehicle of unknown category is tried.
    /// </summary>
    public bool SupportsRunningCosts() => TypeApproval?.StartsWith("L", StringComparison.OrdinalIgnoreCase) != true;
}
