namespace ZenvaRen.Core;

/// <summary>
/// The texts of the My Products view models.
/// </summary>
public static partial class Strings
{
    public const string CheckMyDetails = "Check my details";
    public const string NotNow = "Not now";
    public const string SaveAnyway = "Save it anyway";
    public const string SearchAgain = "Search again";
    public const string VehicleRemindersApiErrorPageTitle = "We couldn't look up {0}";
    public const string VehicleIncorrectTypeTitle = "{0} looks like a {1}";
    public const string VehicleIncorrectTypeSubtitle = "You were adding a {0}. How should we save it?";
    public const string SaveAsType = "Save as a {0}";
}
