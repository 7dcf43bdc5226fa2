/*
 * Holds the text constants of the My Products pages; several are composite format strings filled
 * through string.Format.
 */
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
    /// <summary>
    /// {0} must be filled by string.Format before display.
    /// </summary>
    public const string VehicleRemindersApiErrorPageTitle = "We couldn't look up {0}";
    /// <summary>
    /// Needs two arguments; string.Format throws a FormatException if {1} has none.
    /// </summary>
    public const string VehicleIncorrectTypeTitle = "{0} looks like a {1}";
    public const string VehicleIncorrectTypeSubtitle = "You were adding a {0}. How should we save it?";
    public const string SaveAsType = "Save as a {0}";
    public const string InsuranceGroup = "Insurance";
    public const string HouseholdGroup = "Household bills";
    public const string SavingYourDetails = "Saving your details";
    public const string DetailsSaved = "Details saved";
    public const string AnswerThisQuestion = "Answer this question";
    public const string NextServiceQuestion = "When is its next service due?";
    public const string ProviderQuestion = "Provider";
    public const string SupplierQuestion = "Supplier";
    public const string PetNamesQuestion = "Your pets' names";
    public const string PetNamesPlaceholder = "Separate names with commas";
    /// <summary>
    /// The singular form; NumberOfPets is the plural form of the same count label.
    /// </summary>
    public const string OnePet = "{0} pet";
    public const string NumberOfPets = "{0} pets";
    public const string VehicleDisclaimerTitle = "We look up your vehicle from its registration.";
    public const string VehicleDisclaimerExpandableTitle = "Why we ask";
    public const string VehicleDisclaimerExpandableDescription = "Your vehicle's MOT and tax dates come from its public record, so we can remind you before they are due.";
}
