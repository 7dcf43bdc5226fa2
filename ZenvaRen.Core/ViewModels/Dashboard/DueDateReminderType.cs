/*
 * Names the kinds of reminder and the dashboard's prompts, holds the texts of the renewal page,
 * and maps each reminder type to a product name. GetProductName feeds the reminder titles in the
 * factory and every named renewal text, so a type it does not list shows the generic policy name.
 */
namespace ZenvaRen.Core.ViewModels.Dashboard;

/// <summary>
/// What a reminder is for.
/// </summary>
public enum DueDateReminderType
{
    /// <summary>
    /// What the factory gives product types it does not map.
    /// </summary>
    None,
    /// <summary>
    /// Basic is used for a placeholder without an expiry date, Comprehensive for a dated expiry
    /// reminder; each pair gives the same product name.
    /// </summary>
    BasicCar,
    ComprehensiveCar,
    BasicMotorbike,
    ComprehensiveMotorbike,
    BasicVan,
    ComprehensiveVan,
    /// <summary>
    /// One MOT, service and tax type per vehicle group; the factory picks by product type and date
    /// kind.
    /// </summary>
    Car_MOT,
    Car_Service,
    Car_VED,
    Motorbike_MOT,
    Motorbike_Service,
    Motorbike_VED,
    Van_MOT,
    Van_Service,
    Van_VED,
    /// <summary>
    /// Non-vehicle types; the factory sets these whatever the date kind.
    /// </summary>
    Home,
    Pet,
    Travel,
    Life,
    EnergySupplier,
    BroadbandSupplier,
    MobileProvider,
    Breackdown,
    /// <summary>
    /// Set for a vehicle expiry reminder with a matching quick quote; GetProductName names it as
    /// car insurance.
    /// </summary>
    Quote,
    QuoteExpiry,
    /// <summary>
    /// GetProductName names only some Renewal types; the rest, such as RenewalGadget or
    /// RenewalBoiler, get the generic policy name.
    /// </summary>
    RenewalNotice,
    RenewalCar,
    RenewalPet,
    RenewalLifeInsurance,
    RenewalTravel,
    RenewalHome,
    RenewalVan,
    RenewalBike,
    RenewalBreakdown,
    RenewalGadget,
    RenewalBoiler,
    RenewalMot,
    RenewalTax,
    RenewalLandlord,
    RenewalBusiness,
    RenewalHealth,
    RenewalIncomeProtection,
    RenewalEnergy,
    RenewalBroadband,
    RenewalPendingExpired,
    RenewalExpired,
    /// <summary>
    /// Of the combined MOT, tax and service types, only MotOnly, TaxOnly and ServiceOnly have their
    /// own names; the combinations get the generic policy name.
    /// </summary>
    MotTaxAndService,
    MotOnly,
    TaxOnly,
    ServiceOnly,
    ServiceAndTax,
    MotAndService,
    MotAndTax
}

/// <summary>
/// Which of the dashboard's prompts applies.
/// </summary>
public enum DashboardProductState
{
    /// <summary>
    /// No products yet.
    /// </summary>
    NoRemindersAdded,

    /// <summary>
    /// Products, but none has a date yet.
    /// </summary>
    NoReminderDatesAdded,

    /// <summary>
    /// Only the reminders due soon are shown; the others are in My Products.
    /// </summary>
    UrgentRemindersOnly,

    /// <summary>
    /// Every dated reminder is due soon, so all are shown.
    /// </summary>
    NoProblemAreas
}

/// <summary>
/// The texts of the page that asks whether a product renewed.
/// </summary>
public class RenewalScreenDetails
{
    /// <summary>
    /// Set once through init; GetRenewalScreenDetails fills all six.
    /// </summary>
    public string Title { get; init; }

    public string PositiveRenewalConfirmationText { get; init; }

    public string NegativeRenewalConfirmationText { get; init; }

    public string SuccessfulRemovalText { get; init; }

    public string RemoveQuestionText { get; init; }

    public string RemoveButtonText { get; init; }
}

/// <summary>
/// Both methods depend only on the type passed and keep no state.
/// </summary>
public static class DueDateReminderTypeExtensions
{
    /// <summary>
    /// The renewal page's texts, naming what the reminder is for.
    /// </summary>
    public static RenewalScreenDetails GetRenewalScreenDetails(this DueDateReminderType type)
    {
        // Lowercased so the name fits inside the sentence formats, e.g. Car_VED gives the vehicle
        // tax name in lower case.
        var name = type.GetProductName().ToLowerInvariant();
        // Every text but the delete button names the product; the button text is the same for all
        // types.
        return new RenewalScreenDetails
        {
            Title = string.Format(Strings.RenewalTitle, name),
            PositiveRenewalConfirmationText = string.Format(Strings.RenewalPositive, name),
            NegativeRenewalConfirmationText = string.Format(Strings.RenewalNegative, name),
            SuccessfulRemovalText = string.Format(Strings.RenewalRemoved, name),
            RemoveQuestionText = string.Format(Strings.RenewalRemoveQuestion, name),
            RemoveButtonText = Strings.RemindersEditScreenDeleteReminder
        };
    }

    /// <summary>
    /// What the reminder is for, e.g. "Car insurance" or "MOT".
    /// </summary>
    public static string GetProductName(this DueDateReminderType type) => type switch
    {
        DueDateReminderType.BasicCar or DueDateReminderType.ComprehensiveCar or DueDateReminderType.RenewalCar
            or DueDateReminderType.Quote or DueDateReminderType.QuoteExpiry => Strings.RemindersCarInsurancePolicy,
        DueDateReminderType.BasicMotorbike or DueDateReminderType.ComprehensiveMotorbike or DueDateReminderType.RenewalBike
            => Strings.RemindersMotorbikeInsurancePolicy,
        DueDateReminderType.BasicVan or DueDateReminderType.ComprehensiveVan or DueDateReminderType.RenewalVan => Strings.RemindersVanInsurancePolicy,
        DueDateReminderType.Car_MOT or DueDateReminderType.Motorbike_MOT or DueDateReminderType.Van_MOT or DueDateReminderType.RenewalMot
            or DueDateReminderType.MotOnly => Strings.Mot,
        DueDateReminderType.Car_Service or DueDateReminderType.Motorbike_Service or DueDateReminderType.Van_Service
            or DueDateReminderType.ServiceOnly => Strings.RemindersVehicleServicePolicy,
        DueDateReminderType.Car_VED or DueDateReminderType.Motorbike_VED or DueDateReminderType.Van_VED or DueDateReminderType.RenewalTax
            or DueDateReminderType.TaxOnly => Strings.RemindersVehicleTaxPolicy,
        DueDateReminderType.Home or DueDateReminderType.RenewalHome => Strings.RemindersHomeInsurancePolicy,
        DueDateReminderType.Pet or DueDateReminderType.RenewalPet => Strings.RemindersPetInsurancePolicy,
        DueDateReminderType.Travel or DueDateReminderType.RenewalTravel => Strings.RemindersTravelInsurancePolicy,
        DueDateReminderType.Life or DueDateReminderType.RenewalLifeInsurance => Strings.RemindersMortgagePolicy,
        DueDateReminderType.EnergySupplier or DueDateReminderType.RenewalEnergy => Strings.RemindersEnergyPolicy,
        DueDateReminderType.BroadbandSupplier or DueDateReminderType.RenewalBroadband => Strings.RemindersBroadbandPolicy,
        DueDateReminderType.MobileProvider => Strings.RemindersMobilePolicy,
        DueDateReminderType.Breackdown or DueDateReminderType.RenewalBreakdown => Strings.RemindersBreakdownCover,
        _ => Strings.Policy
    };
}
