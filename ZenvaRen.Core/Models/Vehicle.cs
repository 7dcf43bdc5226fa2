using ZenvaRen.Api.SDK.VehicleDetails;
using ZenvaRen.Core.Models.RunningCostsCalculator;

namespace ZenvaRen.Core.Models;

/// <summary>
/// A vehicle the user saved or looked up; stored as JSON keyed by Registration.
/// </summary>
public class Vehicle
{
    public string Registration { get; set; }

    public string Make { get; set; }

    public string Model { get; set; }

    public string Colour { get; set; }

    public string Fuel { get; set; }

    public int? CO2Emissions { get; set; }

    /// <summary>
    /// Engine size in cc.
    /// </summary>
    public int? CylinderCapacity { get; set; }

    public bool ExportMarker { get; set; }

    public string WheelPlan { get; set; }

    public DateTime? RegistrationDate { get; set; }

    public DateTime? TaxDueDate { get; set; }

    public DateTime? MotExpiryDate { get; set; }

    /// <summary>
    /// Declared off the road (Statutory Off Road Notification).
    /// </summary>
    public bool IsSorn { get; set; }

    /// <summary>
    /// The MOT tests, newest first.
    /// </summary>
    public List<Mot> MotData { get; set; }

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
