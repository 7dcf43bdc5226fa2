namespace ZenvaRen.Core.Models;

/// <summary>
/// A saved vehicle in the shape stored before My Products.
/// </summary>
public class PreMyProductsMigrationVehicle
{
    public string Registration { get; set; }
}
