/*
 * Loads and saves the app's user settings through the platform Preferences store, which every
 * member reads and writes. Construction runs in a fixed order. First, on the first start after the
 * upgrade, values are copied from the legacy application property store. Then obsolete keys are
 * deleted. Then each setting is read into its field, with a default when the key is absent. After
 * that, the properties serve reads from the fields, and their setters write straight back to
 * Preferences. Richer values need an encoding Preferences can hold: objects are stored as JSON,
 * enums as ints and the mileage option as a string.
 */
using System;
using ZenvaRen.Core.Models.RunningCostsCalculator;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.Web;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

namespace ZenvaRen.Mobile.Services
{
    /// <summary>
    /// Holds the app's user settings in memory and writes each change to the platform Preferences
    /// store. Every setting has a private field that is filled once in the constructor. After that,
    /// reads come from the field and only the setters write to Preferences.
    /// </summary>
    public class AppConfig : IAppConfig
    {
        /// <summary>
        /// These strings are the stored key names. Renaming one orphans values already saved on
        /// devices.
        /// </summary>
        public static readonly string InstallationIdProperty = "InstallationId";
        public static readonly string HasMadeQuoteRequestBeforeProperty = "HasMadeQuoteRequestBefore";
        public static readonly string AllNotificationsAllowedProperty = "AllNotificationsAllowed";
        public static readonly string InsuranceNotificationsAllowedProperty = "InsuranceNotificationsAllowed";
        public static readonly string ServiceNotificationsAllowedProperty = "ServiceNotificationsAllowed";
        public static readonly string TaxNotificationsAllowedProperty = "TaxNotificationsAllowed";
        public static readonly string MotNotificationsAllowedProperty = "MotNotificationsAllowed";
        /// <summary>
        /// The stored key is the singular "ReminderNotificationsAllowed" even though the field and
        /// property use the plural. The constructor and the migration both read and write this
        /// exact text.
        /// </summary>
        public static readonly string RemindersNotificationsAllowedProperty = "ReminderNotificationsAllowed";
        public static readonly string MarketingNotificationsAllowedProperty = "MarketingNotificationsAllowed";
        public static readonly string IsFirstOpenCompleteProperty = "IsFirstOpenComplete";
        /// <summary>
        /// The stored key text includes the "Property" suffix, and existing saved data is read
        /// under exactly that name.
        /// </summary>
        public static readonly string ShouldShowRatingAlertProperty = "ShouldShowRatingAlertProperty";
        /// <summary>
        /// Like the key above, this stored text ends in "Property", and saved rating-prompt dates
        /// are found only under that exact name.
        /// </summary>
        public static readonly string WhenToShowRatingAlertProperty = "WhenToShowRatingAlertProperty";
        public static readonly string LastVehicleListRefreshProperty = "LastVehicleListRefresh";
        /// <summary>
        /// The value under this key is a JSON document, not a primitive. Its shape follows whatever
        /// JsonConvert produces for the model type, so changing that type's members changes what
        /// older saved data deserializes into.
        /// </summary>
        public static readonly string RunningCostsIsSelectedStatesProperty = "RunningCostsIsSelectedStates";
        /// <summary>
        /// The value under this key is a string holding a number, not an int entry, and both the
        /// constructor and the migration parse it with int.Parse.
        /// </summary>
        public static readonly string RunningCostsMileagePickerSelectedOptionProperty = "RunningCostsMileagePickerSelectedOption";
        public static readonly string PreviousOnboardingAppVersionProperty = "PreviousOnboardingAppVersion";
        /// <summary>
        /// This key is read only when an onboarding version has been saved. Without one, the
        /// constructor assigns a fixed state and never looks at the stored value.
        /// </summary>
        public static readonly string FirebaseMigrationStateProperty = "FirebaseMigrationState";
        public static readonly string SantaCompetitionCompletedOrDismissedProperty = "SantaCompetitionCompletedOrDismissed";
        public static readonly string HasCompletedMigrationToMyPoliciesProperty = "HasCompletedMigrationToMyPolicies";
        public static readonly string HasCompletedMigrationToMyProductsProperty = "HasCompletedMigrationToMyProducts";
        public static readonly string HasCompletedMigrationToMyProductsV8Property = "HasCompletedMigrationToMyProductsV8";
        public static readonly string HasMigratedSavedAddressesToOwnRepositoryProperty = "HasMigratedSavedAddressesToOwnRepository";
        public static readonly string HasMigratedToRemindersAndMarketingNotificationSettingsProperty = "HasMigratedToRemindersAndMarketingNotificationSettings";
        public static readonly string UtmParametersProperty = "UtmParameters";
        public static readonly string RunningCostsCalculationTypeProperty = "RunningCostsCalculationType";
        public static readonly string VehicleResearcherSectionProperty = "VehicleResearcherSection";
        public static readonly string HasAnsweredAutoRenewalQuestionProperty = "HasAnsweredAutoRenewalQuestion";
        public static readonly string UserNotificationsEnabledProperty = "UserNotificationsEnabled";
        /// <summary>
        /// Gates MigrateToMaui. Once this flag is true in Preferences, the legacy store is never
        /// consulted again for this install.
        /// </summary>
        public static readonly string MauiMigrationCompleteProperty = "MauiMigrationComplete";

        /// <summary>
        /// This class never reads or writes this key itself; it only exposes the name.
        /// </summary>
        public static readonly string SecureStorageMigrationCompleteProperty = "SecureStorageMigrationComplete";

        /// <summary>
        /// These keys are only copied from the legacy store during migration and are not loaded by
        /// this class.
        /// </summary>
        public static readonly string SavedVehiclesProperty = "GarageVehicles";
        /// <summary>
        /// The stored key text is just "VehicleResearcher", which does not match this member's
        /// longer name, and the migration copies the legacy value under that exact key.
        /// </summary>
        public static readonly string VehicleResearcherRecentVehiclesProperty = "VehicleResearcher";
        public static readonly string UserProperty = "User";
        public static readonly string EmailProperty = "Email";
        public static readonly string IndicativePriceQuotesProperty = "IndicativePriceQuotes";

        /// <summary>
        /// The fields start at their type defaults: null, false, zero or the zero enum value.
        /// Change-checking setters called during migration compare against those defaults, because
        /// nothing has been loaded yet. So a legacy value equal to the default is not written at
        /// all.
        /// </summary>
        private string installationId;
        private bool hasMadeQuoteRequestBefore;
        private bool allNotificationsAllowed;
        private bool insuranceNotificationsAllowed;
        private bool serviceNotificationsAllowed;
        private bool taxNotificationsAllowed;
        private bool motNotificationsAllowed;
        private bool remindersNotificationsAllowed;
        private bool marketingNotificationsAllowed;
        private bool isFirstOpenComplete;
        private bool shouldShowRatingAlert;
        private DateTime whenToShowRatingAlert;
        private DateTime lastVehicleListRefresh;
        /// <summary>
        /// Backs the RunningCostsCheckBoxStates property. The field name and the key name both say
        /// IsSelectedStates, but the public property name differs.
        /// </summary>
        private RunningCostsIsSelectedStates runningCostsIsSelectedStates;
        private int runningCostsMileagePickerSelectedOption;
        private string previousOnboardingAppVersion;
        private FirebaseMigration firebaseMigrationState;
        private SantaCompetitionState santaCompetitionCompletedOrDismissed;
        private bool hasCompletedMigrationToMyPolicies;
        private bool hasCompletedMigrationToMyProducts;
        private bool hasCompletedMigrationToMyProductsV8;
        private bool hasMigratedSavedAddressesToOwnRepository;
        private bool hasMigratedToRemindersAndMarketingNotificationSettings;
        private UtmParameters utmParameters;
        private RunningCostsCalculationType runningCostsCalculationType;
        private VehicleResearcherSection vehicleResearcherSection;
        private bool hasAnsweredAutoRenewalQuestion;
        private bool userNotificationsEnabled;

        /// <summary>
        /// The order matters. Legacy values are copied first, obsolete keys are removed next, and
        /// only then are the fields loaded from Preferences. Loading last means any value the copy
        /// wrote is what the fields end up holding.
        /// </summary>
        public AppConfig()
        {
            // Must run before any field is loaded. Its setters write to Preferences, and the loads
            // below then read those values back into the fields.
            MigrateToMaui();

            // Runs after the migration. Deletion therefore happens on every start, not only on the
            // one that copies legacy data.
            RemoveRedundantProperties();

            // The fallback GUID is created on every start, but it is persisted by the setter only
            // when no ID exists yet. On the first run the field is still null, so the new value
            // differs and is saved. After that the stored ID wins.
            InstallationId = Preferences.Get(InstallationIdProperty, Guid.NewGuid().ToString());
            // Plain reads assign the field directly and bypass the setter, so loading never writes
            // back to Preferences.
            hasMadeQuoteRequestBefore = Preferences.Get(HasMadeQuoteRequestBeforeProperty, false);
            allNotificationsAllowed = Preferences.Get(AllNotificationsAllowedProperty, false);
            // Notification categories default to allowed, except marketing and the overall switch,
            // which default to off.
            insuranceNotificationsAllowed = Preferences.Get(InsuranceNotificationsAllowedProperty, true);
            serviceNotificationsAllowed = Preferences.Get(ServiceNotificationsAllowedProperty, true);
            taxNotificationsAllowed = Preferences.Get(TaxNotificationsAllowedProperty, true);
            motNotificationsAllowed = Preferences.Get(MotNotificationsAllowedProperty, true);
            remindersNotificationsAllowed = Preferences.Get(RemindersNotificationsAllowedProperty, true);
            marketingNotificationsAllowed = Preferences.Get(MarketingNotificationsAllowedProperty, false);
            // Defaults to false, so a fresh install, or one where the migration found nothing,
            // reports first open as not yet done.
            isFirstOpenComplete = Preferences.Get(IsFirstOpenCompleteProperty, false);
            // A missing key means the rating prompt is off until something sets it true.
            shouldShowRatingAlert = Preferences.Get(ShouldShowRatingAlertProperty, false);
            // default(DateTime) stands for "never set".
            whenToShowRatingAlert = Preferences.Get(WhenToShowRatingAlertProperty, default(DateTime));
            // As with the rating date, a missing key yields DateTime.MinValue, which is earlier
            // than any real refresh time.
            lastVehicleListRefresh = Preferences.Get(LastVehicleListRefreshProperty, default(DateTime));

            // When the key is absent, a fresh object is used instead of deserializing an empty
            // string.
            runningCostsIsSelectedStates = Preferences.ContainsKey(RunningCostsIsSelectedStatesProperty)
                ? JsonConvert.DeserializeObject<RunningCostsIsSelectedStates>(Preferences.Get(RunningCostsIsSelectedStatesProperty, string.Empty))
                : new RunningCostsIsSelectedStates();

            // Stored as a string, so a missing key gives the 8000 default. A non-numeric stored
            // value makes int.Parse throw here.
            runningCostsMileagePickerSelectedOption = int.Parse(Preferences.Get(RunningCostsMileagePickerSelectedOptionProperty, "8000"));

            // Going through the setter is harmless here. If the migration already stored a
            // version, the field already equals the stored value and nothing is written. If the
            // key is absent, null equals the null field and nothing is written either.
            PreviousOnboardingAppVersion = Preferences.Get(PreviousOnboardingAppVersionProperty, null);

            // A null onboarding version is read as an install that never went through the older
            // onboarding, so no Firebase migration is needed. Otherwise the saved state is used,
            // starting from NotStarted.
            if (PreviousOnboardingAppVersion == null)
            {
                // This goes through the setter, so NotRequired is written to Preferences whenever
                // it differs from the field's current value.
                FirebaseMigrationState = FirebaseMigration.NotRequired;
            }
            else
            {
                // Enums are persisted as their int value and cast back on load.
                FirebaseMigrationState = (FirebaseMigration)Preferences.Get(FirebaseMigrationStateProperty, (int)FirebaseMigration.NotStarted);
            }

            // Loaded through the setter. The stored int is cast back without any range check, so
            // an int that matches no enum member still becomes the field value.
            SantaCompetitionCompletedOrDismissed =
                (SantaCompetitionState)Preferences.Get(SantaCompetitionCompletedOrDismissedProperty, (int)SantaCompetitionState.NotStarted);

            hasCompletedMigrationToMyPolicies = Preferences.Get(HasCompletedMigrationToMyPoliciesProperty, false);
            hasCompletedMigrationToMyProducts = Preferences.Get(HasCompletedMigrationToMyProductsProperty, false);
            hasCompletedMigrationToMyProductsV8 = Preferences.Get(HasCompletedMigrationToMyProductsV8Property, false);
            hasMigratedToRemindersAndMarketingNotificationSettings = Preferences.Get(HasMigratedToRemindersAndMarketingNotificationSettingsProperty, false);

            // With no stored value, Newtonsoft returns null for the empty string, so UtmParameters
            // stays null until something sets it.
            utmParameters = JsonConvert.DeserializeObject<UtmParameters>(Preferences.Get(UtmParametersProperty, string.Empty) ?? string.Empty);

            hasCompletedMigrationToMyProducts = Preferences.Get(HasCompletedMigrationToMyProductsProperty, false);
            hasCompletedMigrationToMyProductsV8 = Preferences.Get(HasCompletedMigrationToMyProductsV8Property, false);
            hasMigratedToRemindersAndMarketingNotificationSettings = Preferences.Get(HasMigratedToRemindersAndMarketingNotificationSettingsProperty, false);

            // A missing key yields Initial. Any stored int is cast without validation.
            runningCostsCalculationType = (RunningCostsCalculationType)Preferences.Get(RunningCostsCalculationTypeProperty, (int)RunningCostsCalculationType.Initial);

            // A missing key makes the vehicle researcher start on the Make section.
            vehicleResearcherSection = (VehicleResearcherSection)Preferences.Get(VehicleResearcherSectionProperty, (int)VehicleResearcherSection.Make);

            hasAnsweredAutoRenewalQuestion = Preferences.Get(HasAnsweredAutoRenewalQuestionProperty, false);

            // Defaults to false, separately from the per-category defaults above.
            userNotificationsEnabled = Preferences.Get(UserNotificationsEnabledProperty, false);

            // Loaded last, but it depends on nothing loaded earlier, so its position does not
            // matter.
            hasMigratedSavedAddressesToOwnRepository = Preferences.Get(HasMigratedSavedAddressesToOwnRepositoryProperty, false);
        }

        /// <summary>
        /// Identifies this installation. It is either copied from the legacy store or generated
        /// once as a GUID string in the constructor.
        /// </summary>
        public string InstallationId
        {
            get
            {
                return installationId;
            }
            set
            {
                // A write to Preferences happens only on a real change, so repeated assignments do
                // not touch storage.
                if (installationId != value)
                {
                    installationId = value;
                    // Each Preferences.Set persists immediately. There is no batching or later
                    // save step to call.
                    Preferences.Set(InstallationIdProperty, value);
                }
            }
        }

        public bool HasMadeQuoteRequestBefore
        {
            get
            {
                return hasMadeQuoteRequestBefore;
            }
            set
            {
                // Equals on a bool compares the same way as the != used by the other setters.
                if (!hasMadeQuoteRequestBefore.Equals(value))
                {
                    hasMadeQuoteRequestBefore = value;
                    Preferences.Set(HasMadeQuoteRequestBeforeProperty, value);
                }
            }
        }

        /// <summary>
        /// Defaults to off. During migration it is copied through this setter, and that is
        /// consistent: skipping a false legacy value leaves the key absent, which loads as false
        /// anyway.
        /// </summary>
        public bool AllNotificationsAllowed
        {
            get
            {
                return allNotificationsAllowed;
            }
            set
            {
                if (allNotificationsAllowed != value)
                {
                    allNotificationsAllowed = value;
                    Preferences.Set(AllNotificationsAllowedProperty, value);
                }
            }
        }

        public bool InsuranceNotificationsAllowed
        {
            get
            {
                return insuranceNotificationsAllowed;
            }
            set
            {
                if (insuranceNotificationsAllowed != value)
                {
                    insuranceNotificationsAllowed = value;
                    Preferences.Set(InsuranceNotificationsAllowedProperty, value);
                }
            }
        }

        public bool ServiceNotificationsAllowed
        {
            get
            {
                return serviceNotificationsAllowed;
            }
            set
            {
                if (serviceNotificationsAllowed != value)
                {
                    serviceNotificationsAllowed = value;
                    Preferences.Set(ServiceNotificationsAllowedProperty, value);
                }
            }
        }

        public bool TaxNotificationsAllowed
        {
            get
            {
                return taxNotificationsAllowed;
            }
            set
            {
                if (taxNotificationsAllowed != value)
                {
                    taxNotificationsAllowed = value;
                    Preferences.Set(TaxNotificationsAllowedProperty, value);
                }
            }
        }

        public bool MotNotificationsAllowed
        {
            get
            {
                return motNotificationsAllowed;
            }
            set
            {
                if (motNotificationsAllowed != value)
                {
                    motNotificationsAllowed = value;
                    Preferences.Set(MotNotificationsAllowedProperty, value);
                }
            }
        }

        /// <summary>
        /// Unlike marketing, this category loads as true when its key is absent. The migration
        /// therefore writes its legacy value straight to Preferences rather than through this
        /// setter.
        /// </summary>
        public bool RemindersNotificationsAllowed
        {
            get
            {
                return remindersNotificationsAllowed;
            }
            set
            {
                if (remindersNotificationsAllowed != value)
                {
                    remindersNotificationsAllowed = value;
                    Preferences.Set(RemindersNotificationsAllowedProperty, value);
                }
            }
        }

        public bool MarketingNotificationsAllowed
        {
            get
            {
                return marketingNotificationsAllowed;
            }
            set
            {
                if (marketingNotificationsAllowed != value)
                {
                    marketingNotificationsAllowed = value;
                    Preferences.Set(MarketingNotificationsAllowedProperty, value);
                }
            }
        }

        public bool IsFirstOpenComplete
        {
            get
            {
                return isFirstOpenComplete;
            }
            set
            {
                if (isFirstOpenComplete != value)
                {
                    isFirstOpenComplete = value;
                    Preferences.Set(IsFirstOpenCompleteProperty, value);
                }
            }
        }

        /// <summary>
        /// Read together with WhenToShowRatingAlert to decide about the rating prompt. Neither
        /// setter touches the other.
        /// </summary>
        public bool ShouldShowRatingAlert
        {
            get
            {
                return shouldShowRatingAlert;
            }
            set
            {
                if (shouldShowRatingAlert != value)
                {
                    shouldShowRatingAlert = value;
                    Preferences.Set(ShouldShowRatingAlertProperty, value);
                }
            }
        }

        /// <summary>
        /// Written by ResetWhenToShowRatingAlert and by the migration. DateTime comparison here
        /// ignores Kind, so the same ticks with a different Kind count as unchanged.
        /// </summary>
        public DateTime WhenToShowRatingAlert
        {
            get
            {
                return whenToShowRatingAlert;
            }
            set
            {
                if (whenToShowRatingAlert != value)
                {
                    whenToShowRatingAlert = value;
                    Preferences.Set(WhenToShowRatingAlertProperty, value);
                }
            }
        }

        public DateTime LastVehicleListRefresh
        {
            get
            {
                return lastVehicleListRefresh;
            }
            // Unlike most setters, this one always writes, even when the value is unchanged.
            set
            {
                lastVehicleListRefresh = value;
                Preferences.Set(LastVehicleListRefreshProperty, value);
            }
        }

        /// <summary>
        /// The getter can return null. That happens when the stored JSON is the text "null", for
        /// example after a null was assigned here, because the constructor deserializes whatever is
        /// stored whenever the key exists.
        /// </summary>
        public RunningCostsIsSelectedStates RunningCostsCheckBoxStates
        {
            get
            {
                return runningCostsIsSelectedStates;
            }
            set
            {
                runningCostsIsSelectedStates = value;
                // Serialized to JSON because Preferences stores only primitive types.
                Preferences.Set(RunningCostsIsSelectedStatesProperty, JsonConvert.SerializeObject(value));
            }
        }

        /// <summary>
        /// There is no change check, so every assignment rewrites the stored string. For example,
        /// assigning 10000 stores "10000", which the constructor parses back to 10000 on the next
        /// start.
        /// </summary>
        public int RunningCostsMileagePickerSelectedOption
        {
            get
            {
                return runningCostsMileagePickerSelectedOption;
            }
            set
            {
                runningCostsMileagePickerSelectedOption = value;
                // Saved as a string to match how the constructor parses it back.
                Preferences.Set(RunningCostsMileagePickerSelectedOptionProperty, value.ToString());
            }
        }

        /// <summary>
        /// Its null-or-not state decides how the constructor loads FirebaseMigrationState, and
        /// whether the migration copies the rest of the legacy settings.
        /// </summary>
        public string PreviousOnboardingAppVersion
        {
            get
            {
                return previousOnboardingAppVersion;
            }
            set
            {
                if (previousOnboardingAppVersion != value)
                {
                    previousOnboardingAppVersion = value;
                    Preferences.Set(PreviousOnboardingAppVersionProperty, value);
                }
            }
        }

        /// <summary>
        /// Only the int value reaches storage, so renumbering the enum members changes the meaning
        /// of values already saved.
        /// </summary>
        public FirebaseMigration FirebaseMigrationState
        {
            get
            {
                return firebaseMigrationState;
            }
            set
            {
                if (firebaseMigrationState != value)
                {
                    firebaseMigrationState = value;
                    // Stored as an int, because Preferences has no enum overload.
                    Preferences.Set(FirebaseMigrationStateProperty, (int)value);
                }
            }
        }

        /// <summary>
        /// Stored as an int, the same way as the other enum settings.
        /// </summary>
        public SantaCompetitionState SantaCompetitionCompletedOrDismissed
        {
            get
            {
                return santaCompetitionCompletedOrDismissed;
            }
            set
            {
                if (santaCompetitionCompletedOrDismissed != value)
                {
                    santaCompetitionCompletedOrDismissed = value;
                    Preferences.Set(SantaCompetitionCompletedOrDismissedProperty, (int)value);
                }
            }
        }

        /// <summary>
        /// This setter and those of the other migration flags below write on every assignment, even
        /// when the value is unchanged. So a legacy false is still stored during migration.
        /// </summary>
        public bool HasCompletedMigrationToMyPolicies
        {
            get
            {
                return hasCompletedMigrationToMyPolicies;
            }
            set
            {
                hasCompletedMigrationToMyPolicies = value;
                Preferences.Set(HasCompletedMigrationToMyPoliciesProperty, value);
            }
        }

        public bool HasCompletedMigrationToMyProducts
        {
            get
            {
                return hasCompletedMigrationToMyProducts;
            }
            set
            {
                hasCompletedMigrationToMyProducts = value;
                Preferences.Set(HasCompletedMigrationToMyProductsProperty, value);
            }
        }

        public bool HasCompletedMigrationToMyProductsV8
        {
            get
            {
                return hasCompletedMigrationToMyProductsV8;
            }
            set
            {
                hasCompletedMigrationToMyProductsV8 = value;
                Preferences.Set(HasCompletedMigrationToMyProductsV8Property, value);
            }
        }

        public bool HasMigratedSavedAddressesToOwnRepository
        {
            get
            {
                return hasMigratedSavedAddressesToOwnRepository;
            }
            set
            {
                hasMigratedSavedAddressesToOwnRepository = value;
                Preferences.Set(HasMigratedSavedAddressesToOwnRepositoryProperty, value);
            }
        }

        public bool HasMigratedToRemindersAndMarketingNotificationSettings
        {
            get
            {
                return hasMigratedToRemindersAndMarketingNotificationSettings;
            }
            set
            {
                hasMigratedToRemindersAndMarketingNotificationSettings = value;
                Preferences.Set(HasMigratedToRemindersAndMarketingNotificationSettingsProperty, value);
            }
        }

        /// <summary>
        /// Always serializes and writes, with no change check. A null assignment therefore still
        /// replaces any stored parameters.
        /// </summary>
        public UtmParameters UtmParameters
        {
            get
            {
                return utmParameters;
            }
            set
            {
                utmParameters = value;
                // A null value is serialized as the JSON text "null", which deserializes back to
                // null.
                Preferences.Set(UtmParametersProperty, JsonConvert.SerializeObject(value));
            }
        }

        /// <summary>
        /// A change check compares enum values. Assigning the current value leaves Preferences
        /// untouched.
        /// </summary>
        public RunningCostsCalculationType RunningCostsCalculationType
        {
            get
            {
                return runningCostsCalculationType;
            }
            set
            {
                if (runningCostsCalculationType != value)
                {
                    runningCostsCalculationType = value;
                    Preferences.Set(RunningCostsCalculationTypeProperty, (int)value);
                }
            }
        }

        public VehicleResearcherSection VehicleResearcherSection
        {
            get
            {
                return vehicleResearcherSection;
            }
            set
            {
                if (vehicleResearcherSection != value)
                {
                    vehicleResearcherSection = value;
                    Preferences.Set(VehicleResearcherSectionProperty, (int)value);
                }
            }
        }

        /// <summary>
        /// Writes unconditionally, like the migration flags, so reassigning the same answer still
        /// rewrites the key.
        /// </summary>
        public bool HasAnsweredAutoRenewalQuestion
        {
            get
            {
                return hasAnsweredAutoRenewalQuestion;
            }
            set
            {
                hasAnsweredAutoRenewalQuestion = value;
                Preferences.Set(HasAnsweredAutoRenewalQuestionProperty, value);
            }
        }

        /// <summary>
        /// Change-checked like the notification category setters. It defaults to false when loaded.
        /// </summary>
        public bool UserNotificationsEnabled
        {
            get
            {
                return userNotificationsEnabled;
            }
            set
            {
                if (userNotificationsEnabled != value)
                {
                    userNotificationsEnabled = value;
                    Preferences.Set(UserNotificationsEnabledProperty, value);
                }
            }
        }

        /// <summary>
        /// Goes through the WhenToShowRatingAlert setter, so the new date is saved at once. It
        /// leaves ShouldShowRatingAlert unchanged.
        /// </summary>
        public void ResetWhenToShowRatingAlert()
        {
            // Sets the next prompt to 30 days after the current local time. For example, calling
            // this at noon on day 1 gives noon on day 31.
            WhenToShowRatingAlert = DateTime.Now.AddDays(30.0);
        }

#pragma warning disable CA1416
        /// <summary>
        /// Deletes keys that nothing reads any more. Removing a key that is not present has no
        /// effect.
        /// </summary>
        private void RemoveRedundantProperties()
        {
            // These three names are literal strings with no matching constant, because nothing
            // else in this class uses them.
            Preferences.Remove("DataCards");
            Preferences.Remove("RatingAlertCompleteProperty");
            Preferences.Remove("RatingAlertShownCountProperty");
        }

        /// <summary>
        /// Runs the body at most once per install. Each legacy value is copied through its property
        /// setter, which writes it to Preferences, or the raw string is written straight to
        /// Preferences. The constructor then reads those keys back.
        /// </summary>
        private void MigrateToMaui()
        {
            // The flag is read straight from Preferences rather than from a field, because no
            // field has been loaded yet when this runs.
            if (!Preferences.Get(MauiMigrationCompleteProperty, false))
            {
                // The onboarding version is copied first because the check below depends on it.
                if (LegacyApplication.Current.Properties.TryGetValue(PreviousOnboardingAppVersionProperty, out object previousOnboardingAppVersion))
                {
                    // A legacy value that is not a string throws InvalidCastException here. A null
                    // value casts to null, and the next check then skips the copy.
                    PreviousOnboardingAppVersion = (string)previousOnboardingAppVersion;
                }

                // Everything else is copied only when the older app recorded an onboarding
                // version. Without one, the legacy store is treated as having nothing worth
                // carrying over.
                if (!string.IsNullOrEmpty(PreviousOnboardingAppVersion))
                {
                    if (LegacyApplication.Current.Properties.TryGetValue(LastVehicleListRefreshProperty, out object lastVehicleListRefresh))
                    {
                        // Unboxes a DateTime. This setter always writes, so even DateTime.MinValue
                        // is stored.
                        LastVehicleListRefresh = (DateTime)lastVehicleListRefresh;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(SavedVehiclesProperty, out object savedVehicles))
                    {
                        // These keys have no property on this class, so the raw strings are
                        // written directly under the same key names for other code to read.
                        Preferences.Set(SavedVehiclesProperty, (string)savedVehicles);
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(VehicleResearcherRecentVehiclesProperty, out object vehicleResearcherRecentVehicles))
                    {
                        Preferences.Set(VehicleResearcherRecentVehiclesProperty, (string)vehicleResearcherRecentVehicles);
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(UserProperty, out object user))
                    {
                        Preferences.Set(UserProperty, (string)user);
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(EmailProperty, out object email))
                    {
                        Preferences.Set(EmailProperty, (string)email);
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(IndicativePriceQuotesProperty, out object indicativePriceQuotes))
                    {
                        Preferences.Set(IndicativePriceQuotesProperty, (string)indicativePriceQuotes);
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(InstallationIdProperty, out object installationId))
                    {
                        // The field is still null at this point, so any non-null legacy ID differs
                        // and is written. The constructor then reads it back and keeps it instead
                        // of generating a new GUID. If the legacy value is null, nothing is stored
                        // and a GUID is created later.
                        InstallationId = (string)installationId;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(HasMadeQuoteRequestBeforeProperty, out object hasMadeQuoteRequestBefore))
                    {
                        // Every cast here unboxes the legacy object. A stored value of a different
                        // type throws InvalidCastException, which aborts the constructor before
                        // the completion flag is set.
                        HasMadeQuoteRequestBefore = (bool)hasMadeQuoteRequestBefore;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(HasMigratedToRemindersAndMarketingNotificationSettingsProperty, out object hasMigratedToRemindersAndMarketingNotificationSettings))
                    {
                        HasMigratedToRemindersAndMarketingNotificationSettings = (bool)hasMigratedToRemindersAndMarketingNotificationSettings;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(RemindersNotificationsAllowedProperty, out object remindersNotificationsAllowed))
                    {
                        // Written directly, not through the setter. The setter would compare with
                        // the field's false default and skip a legacy false, and the constructor
                        // would then load the absent key as true, turning the user's opt-out back
                        // on.
                        Preferences.Set(RemindersNotificationsAllowedProperty, (bool)remindersNotificationsAllowed);
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(MarketingNotificationsAllowedProperty, out object marketingNotificationsAllowed))
                    {
                        // Going through the setter is fine here. A skipped legacy false leaves the
                        // key absent, and the key loads with the same false default.
                        MarketingNotificationsAllowed = (bool)marketingNotificationsAllowed;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(IsFirstOpenCompleteProperty, out object isFirstOpenComplete))
                    {
                        // Through the setter, so only a legacy true is written. A legacy false
                        // matches the false default and loads the same way.
                        IsFirstOpenComplete = (bool)isFirstOpenComplete;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(ShouldShowRatingAlertProperty, out object shouldShowRatingAlert))
                    {
                        ShouldShowRatingAlert = (bool)shouldShowRatingAlert;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(WhenToShowRatingAlertProperty, out object whenToShowRatingAlert))
                    {
                        // Only a legacy date that differs from DateTime.MinValue, the field's
                        // default, gets written.
                        WhenToShowRatingAlert = (DateTime)whenToShowRatingAlert;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(RunningCostsIsSelectedStatesProperty, out object runningCostsIsSelectedStates))
                    {
                        // Stored as JSON text, so the value is parsed here and then written back
                        // as JSON by the setter.
                        RunningCostsCheckBoxStates = JsonConvert.DeserializeObject<RunningCostsIsSelectedStates>((string)runningCostsIsSelectedStates);
                    }

                    // The result is written back as a string by the setter, so its stored form
                    // stays compatible with the constructor's parse.
                    if (LegacyApplication.Current.Properties.TryGetValue(RunningCostsMileagePickerSelectedOptionProperty, out object runningCostsMileagePickerSelectedOption))
                    {
                        // The legacy value is a numeric string. A non-numeric string makes
                        // int.Parse throw.
                        RunningCostsMileagePickerSelectedOption = int.Parse((string)runningCostsMileagePickerSelectedOption);
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(HasCompletedMigrationToMyPoliciesProperty, out object hasCompletedMigrationToMyPolicies))
                    {
                        HasCompletedMigrationToMyPolicies = (bool)hasCompletedMigrationToMyPolicies;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(HasCompletedMigrationToMyProductsProperty, out object hasCompletedMigrationToMyProducts))
                    {
                        // This flag and the two around it use setters without change checks, so
                        // false values are stored too.
                        HasCompletedMigrationToMyProducts = (bool)hasCompletedMigrationToMyProducts;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(HasCompletedMigrationToMyProductsV8Property, out object hasCompletedMigrationToMyProductsV8))
                    {
                        HasCompletedMigrationToMyProductsV8 = (bool)hasCompletedMigrationToMyProductsV8;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(UserNotificationsEnabledProperty, out object userNotificationsEnabled))
                    {
                        UserNotificationsEnabled = (bool)userNotificationsEnabled;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(HasMigratedSavedAddressesToOwnRepositoryProperty, out object hasMigratedSavedAddressesToOwnRepository))
                    {
                        HasMigratedSavedAddressesToOwnRepository = (bool)hasMigratedSavedAddressesToOwnRepository;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(UtmParametersProperty, out object utmParameters))
                    {
                        // If the legacy value is null or empty, deserializing gives null. The
                        // setter then stores the JSON text "null", which the constructor reads
                        // back as null.
                        UtmParameters = JsonConvert.DeserializeObject<UtmParameters>((string)utmParameters ?? string.Empty);
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(RunningCostsCalculationTypeProperty, out object runningCostsCalculationType))
                    {
                        // Enum values are unboxed directly from the legacy object. The setter then
                        // stores them as their int value.
                        RunningCostsCalculationType = (RunningCostsCalculationType)runningCostsCalculationType;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(VehicleResearcherSectionProperty, out object vehicleResearcherSection))
                    {
                        // The legacy value must be boxed as this exact enum type, or its
                        // underlying int type, for the unboxing cast to succeed. Any other boxed
                        // type throws.
                        VehicleResearcherSection = (VehicleResearcherSection)vehicleResearcherSection;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(HasAnsweredAutoRenewalQuestionProperty, out object hasAnsweredAutoRenewalQuestion))
                    {
                        HasAnsweredAutoRenewalQuestion = (bool)hasAnsweredAutoRenewalQuestion;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(AllNotificationsAllowedProperty, out object allNotificationsAllowed))
                    {
                        AllNotificationsAllowed = (bool)allNotificationsAllowed;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(InsuranceNotificationsAllowedProperty, out object insuranceNotificationsAllowed))
                    {
                        // This and the next three categories load with a true default. They are
                        // written directly to Preferences for the same reason as the reminders
                        // setting: so that a legacy false survives the load.
                        Preferences.Set(InsuranceNotificationsAllowedProperty, (bool)insuranceNotificationsAllowed);
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(ServiceNotificationsAllowedProperty, out object serviceNotificationsAllowed))
                    {
                        Preferences.Set(ServiceNotificationsAllowedProperty, (bool)serviceNotificationsAllowed);
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(TaxNotificationsAllowedProperty, out object taxNotificationsAllowed))
                    {
                        Preferences.Set(TaxNotificationsAllowedProperty, (bool)taxNotificationsAllowed);
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(MotNotificationsAllowedProperty, out object motNotificationsAllowed))
                    {
                        Preferences.Set(MotNotificationsAllowedProperty, (bool)motNotificationsAllowed);
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(FirebaseMigrationStateProperty, out object firebaseMigrationState))
                    {
                        // Stored through the setter as an int. The constructor reads it back
                        // because the onboarding version is known to be non-empty in this branch.
                        FirebaseMigrationState = (FirebaseMigration)firebaseMigrationState;
                    }

                    if (LegacyApplication.Current.Properties.TryGetValue(SantaCompetitionCompletedOrDismissedProperty, out object santaCompetitionCompletedOrDismissed))
                    {
                        // Copied like the other enums. Only a value that differs from the field's
                        // zero default is written.
                        SantaCompetitionCompletedOrDismissed = (SantaCompetitionState)santaCompetitionCompletedOrDismissed;
                    }
                }
            }

            // This is set whether or not anything was copied, so fresh installs skip the copy on
            // every later start. An exception thrown in the body skips this line, and the copy is
            // tried again on the next start.
            Preferences.Set(MauiMigrationCompleteProperty, true);
        }
#pragma warning restore CA1416
    }
}
