namespace ZenvaRen.Core;

/// <summary>
/// The texts of the indicative price view models.
/// </summary>
public static partial class Strings
{
    public const string EnterYourAge = "Enter an age from 17 to 99";
    public const string EnterAValidPostcode = "Enter a valid postcode";
    public const string ChooseYourNoClaimsBonus = "Choose your no claims bonus";
    public const string ChooseYourMileage = "Choose your annual mileage";
    public const string YearsFormat = "{0} years";
    public const string MilesFormat = "{0:N0} miles";
}
