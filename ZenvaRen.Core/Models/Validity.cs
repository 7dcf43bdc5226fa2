namespace ZenvaRen.Core.Models;

/// <summary>
/// Whether a vehicle lookup found a valid vehicle.
/// </summary>
public enum Validity
{
    Unknown,
    Valid,
    Invalid
}
