using ZenvaRen.Core.Models.RunningCostsCalculator;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.Web;

namespace ZenvaRen.Core.Services;

/// <summary>
/// The app's persisted settings.
/// </summary>
public interface IAppConfig
{
    string InstallationId { get; set; }

    bool HasMadeQuoteRequestBefore { get; set; }

    /// <summary>
    /// The overall notification switch; each category below has its own.
    /// </summary>
    bool AllNotificationsAllowed { get; set; }

    bool InsuranceNotificationsAllowed { get; set; }

    bool ServiceNotificationsAllowed { get; set; }

    bool TaxNotificationsAllowed { get; set; }

    bool MotNotificationsAllowed { get; set; }

    bool RemindersNotificationsAllowed { get; set; }

    bool MarketingNotificationsAllowed { get; set; }

    /// <summary>
    /// Set once the user has finished onboarding.
    /// </summary>
    bool IsFirstOpenComplete { get; set; }

    bool ShouldShowRatingAlert { get; set; }

    /// <summary>
    /// The rating prompt waits until then; default(DateTime) means never set.
    /// </summary>
    DateTime WhenToShowRatingAlert { get; set; }

    DateTime LastVehicleListRefresh { get; set; }

    RunningCostsIsSelectedStates RunningCostsCheckBoxStates { get; set; }

    int RunningCostsMileagePickerSelectedOption { get; set; }

    /// <summary>
    /// The app version the user last went through onboarding with.
    /// </summary>
    string PreviousOnboardingAppVersion { get; set; }

    FirebaseMigration FirebaseMigrationState { get; set; }

    SantaCompetitionState SantaCompetitionCompletedOrDismissed { get; set; }

    bool HasCompletedMigrationToMyPolicies { get; set; }

    bool HasCompletedMigrationToMyProducts { get; set; }

    bool HasCompletedMigrationToMyProductsV8 { get; set; }

    bool HasMigratedSavedAddressesToOwnRepository { get; set; }

    bool HasMigratedToRemindersAndMarketingNotificationSettings { get; set; }

    UtmParameters UtmParameters { get; set; }

    RunningCostsCalculationType RunningCostsCalculationType { get; set; }

    VehicleResearcherSection VehicleResearcherSection { get; set; }

    bool HasAnsweredAutoRenewalQuestion { get; set; }

    bool UserNotificationsEnabled { get; set; }

    /// <summary>
    /// Puts the next rating prompt 30 days from now.
    /// </summary>
    void ResetWhenToShowRatingAlert();
}

/// <summary>
/// Moving push subscriptions to Firebase; stored as a number.
/// </summary>
public enum FirebaseMigration
{
    NotRequired,
    NotStarted,
    Completed
}

/// <summary>
/// Stored as a number.
/// </summary>
public enum SantaCompetitionState
{
    NotStarted,
    Completed,
    Dismissed
}
