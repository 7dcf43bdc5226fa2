namespace ZenvaRen.Core.Models.VehicleResearcher;

/// <summary>
/// A registration the user recently looked up.
/// </summary>
public class VehicleResearcherItem
{
    public VehicleResearcherItem(string registration)
    {
        Registration = registration;
    }

    public string Registration { get; }
}
