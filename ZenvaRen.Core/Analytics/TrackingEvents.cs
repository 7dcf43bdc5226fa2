/*
 * Gathers the fixed names the app sends to analytics, grouped first by app area and then by kind.
 * ScreenViews hold page names, Events hold event names and EventProperties hold property keys.
 * Screen view names are title-case words with spaces, while event names, property keys and error
 * types are lower snake case. Apart from one helper method, every member is a const string, so it
 * is compiled into each caller and a changed value takes effect only when callers are rebuilt. A
 * changed value also reaches analytics as a new, different name.
 */
namespace ZenvaRen.Core.Analytics;

/// <summary>
/// Names of the analytics events, screen views and properties. Constants, so they can be used in
/// switch cases and through using static.
/// </summary>
public static class TrackingEvents
{
    public static class AccountCreation
    {
        public static class Api
        {
            public const string ProductPurchased = "product_purchased";
        }
    }

    public static class App
    {
        public static class ScreenViews
        {
            public const string TimeToUpdate = "Time To Update";
        }
    }

    public static class AppStartup
    {
        public static class ScreenViews
        {
            public const string Onboarding = "Onboarding";
        }

        public static class Events
        {
            /// <summary>
            /// OpenedByDynamicLink and the DynamicLink key below share an area, but nothing in this
            /// class ties a key to an event; callers pair them.
            /// </summary>
            public const string OpenedByDynamicLink = "opened_by_dynamic_link";
        }

        public static class EventProperties
        {
            public const string DynamicLink = "dynamic_link";
        }
    }

    public static class CarFinance
    {
        public static class ScreenViews
        {
            public const string CarFinanceResult = "Car Finance Result";
        }
    }

    public static class CarQuickQuote
    {
        public static class Events
        {
            /// <summary>
            /// Only the string value reaches analytics, not the enclosing class names, so event
            /// names carry their own area prefix to stay apart from events of other areas.
            /// </summary>
            public const string QuoteShown = "car_quick_quote_shown";
        }

        public static class ScreenViews
        {
            /// <summary>
            /// Title-case screen view names also repeat their area in front, since member names
            /// such as ExistingOrNewUser and QuickQuoteInProgress recur in HomeQuickQuote.
            /// </summary>
            public const string ExistingOrNewUser = "Car Quick Quote Existing Or New User";
            public const string NoPreviousQuotes = "Car Quick Quote No Previous Quotes";
            public const string QuickQuoteInProgress = "Car Quick Quote In Progress";
            public const string QuoteRequest = "Car Quick Quote Request";
        }
    }

    public static class Dashboard
    {
        public static class EventProperties
        {
            public const string NoDetailsAdded = "no_details_added";
            public const string NoProductsAdded = "no_products_added";
        }

        public static class ScreenViews
        {
            /// <summary>
            /// A member may share its area's name because the type directly enclosing it is
            /// ScreenViews; C# forbids only a member named like the type that directly contains it.
            /// </summary>
            public const string Dashboard = "Dashboard";
        }
    }

    /// <summary>
    /// Holds the type values passed when an error is tracked, plus one message format whose {0}
    /// takes the exception message. UserLookUpError is such a type even without the ErrorType
    /// suffix, as UserProfileAuthenticationService passes it to TrackError.
    /// </summary>
    public static class Errors
    {
        /// <summary>
        /// Format string: {0} is the exception message.
        /// </summary>
        public const string NotificationsErrorRegisteringDevice = "Error registering the device for notifications: {0}";
        public const string NotificationsErrorType = "notifications_error";
        public const string UserLookUpError = "user_lookup_error";
        /// <summary>
        /// StartUpOrResumeRefreshTokenErrorType and AuthenticateRefreshTokenErrorType are separate
        /// types, so failures reported under each are counted apart.
        /// </summary>
        public const string StartUpOrResumeRefreshTokenErrorType = "startup_or_resume_refresh_token_error";
        public const string AuthenticateRefreshTokenErrorType = "authenticate_refresh_token_error";
        public const string SignOutErrorType = "sign_out_error";
        /// <summary>
        /// Sign-out and login each have a second type for connectivity failures, kept apart from
        /// their general failure type.
        /// </summary>
        public const string SignOutInternetConnectivityErrorType = "sign_out_internet_connectivity_error";
        public const string LoginErrorType = "login_error";
        public const string LoginInternetConnectivityErrorType = "login_internet_connectivity_error";
    }

    /// <summary>
    /// Type through Message are property keys shared across areas; On through Yes are values sent
    /// as text, so a flag recorded with them arrives as a string rather than a boolean.
    /// </summary>
    public static class GeneralEventProperties
    {
        public const string Type = "type";
        public const string Destination = "destination";
        public const string Fields = "fields";
        public const string Response = "response";
        public const string State = "state";
        public const string Subviews = "subviews";
        public const string Message = "message";
        public const string On = "on";
        public const string Off = "off";
        public const string True = "true";
        public const string False = "false";
        public const string Yes = "yes";
    }

    public static class GenericProperties
    {
        /// <summary>
        /// Product is the key and ProductTypeToString gives its value: the enum member's name
        /// lower-cased with the invariant culture, so the result does not vary with the device
        /// language. A number with no named member gives its digits.
        /// </summary>
        public const string Product = "product";

        /// <summary>
        /// The Product property's value.
        /// </summary>
        public static string ProductTypeToString(Models.Policies.PolicyType productType) => productType.ToString().ToLowerInvariant();
    }

    public static class HomeQuickQuote
    {
        public static class ScreenViews
        {
            public const string ExistingOrNewUser = "Home Quick Quote Existing Or New User";
            public const string QuickQuoteInProgress = "Home Quick Quote In Progress";
            public const string QuoteRequest = "Home Quick Quote Request";
        }
    }

    public static class IndicativePrice
    {
        public static class ScreenViews
        {
            public const string IndicativePriceCarFinanceRequest = "Indicative Price Car Finance Request";
            public const string IndicativePriceInProgress = "Indicative Price In Progress";
            public const string IndicativePriceQuoteRequest = "Indicative Price Quote Request";
            public const string IndicativePriceQuoteResult = "Indicative Price Quote Result";
        }
    }

    public static class Metrics
    {
        public static class Api
        {
            /// <summary>
            /// A pair of event names sharing the api_ prefix, one for when something is received
            /// and one for when it is shown.
            /// </summary>
            public const string Received = "api_received";
            public const string Shown = "api_shown";
        }
    }

    public static class Others
    {
        public static class Events
        {
            /// <summary>
            /// Events that belong to no single area; their values follow the same snake case as
            /// area events.
            /// </summary>
            public const string AccessTokenRefreshed = "access_token_refreshed";
            public const string NotificationReceived = "notification_received";
            public const string PushNotificationPageRedirect = "push_notification_page_redirect";
            public const string RatingAlertShown = "rating_alert_shown";
        }
    }

    public static class PersonalisedOnboarding
    {
        public static class ScreenViews
        {
            public const string AddProductReminder = "Personalised Onboarding Add Product Reminder";
            public const string FetchingUserDetails = "Personalised Onboarding Fetching User Details";
        }
    }

    public static class PetrolPrices
    {
        public static class ScreenViews
        {
            public const string PetrolPrices = "Petrol Prices";
        }
    }

    public static class QuickQuote
    {
        public static class ScreenViews
        {
            public const string FetchingUserDetails = "Quick Quote Fetching User Details";
            public const string QuickQuote = "Quick Quote";
            public const string QuickQuoteTypeSelection = "Quick Quote Type Selection";
        }
    }

    public static class Quotes
    {
        public static class ScreenViews
        {
            public const string List = "Quotes List";
        }
    }

    public static class Reminders
    {
        public static class EventProperties
        {
            public const string IsRenewing = "is_renewing";
        }

        public static class Events
        {
            /// <summary>
            /// The member name is shortened while the sent value is written out, so reports are
            /// searched by the value.
            /// </summary>
            public const string ReminderRegNull = "reminder_registration_null";
        }

        public static class ScreenViews
        {
            public const string AddNewReminder = "Add New Reminder";
            public const string AddNewReminderOverview = "Add New Reminder Overview";
            public const string AddNewReminders = "Add New Reminders";
            public const string AddReminderInformationCloseConfirmation = "Add Reminder Information Close Confirmation";
            public const string BroadbandRenew = "Broadband Renew";
            public const string DeleteExistingReminderConfirmation = "Delete Existing Reminder Confirmation";
            public const string DeleteReminderSkeletonConfirmation = "Delete Reminder Skeleton Confirmation";
            public const string EnergyRenew = "Energy Renew";
            public const string ReminderRenew = "Reminder Renew";
            public const string ReminderRenewalConfirmation = "Reminder Renewal Confirmation";
            public const string Reminders = "Reminders";
            public const string VehicleReminderApiError = "Vehicle Reminder Api Error";
            public const string VehicleReminderIncorrectTypeError = "Vehicle Reminder Incorrect Type Error";
            public const string ViewReminder = "View Reminder";
        }
    }

    public static class Rewards
    {
        public static class ScreenViews
        {
            public const string Activate = "Rewards Activate";
            public const string Calendar = "Rewards Calendar";
            public const string Redemption = "Rewards Redemption";
            public const string RedemptionUnavailable = "Rewards Redemption Unavailable";
            public const string Rewards = "Rewards";
            /// <summary>
            /// Sent as "Rewards List Error": the member name and the value differ in wording.
            /// </summary>
            public const string RewardsListPageError = "Rewards List Error";
        }
    }

    public static class RunningCosts
    {
        public static class ScreenViews
        {
            public const string RunningCostsDetailsPage = "Running Costs Details";
        }

        public static class EventProperties
        {
            public const string CalculationType = "calculation_type";
            /// <summary>
            /// PerMonth and PerYear are written like keys, in snake case, beside the
            /// CalculationType key; the code does not mark which are keys and which are values.
            /// </summary>
            public const string PerMonth = "per_month";
            public const string PerYear = "per_year";
        }
    }

    public static class Settings
    {
        public static class EventProperties
        {
            public const string MarketingToggle = "marketing_toggle";
        }

        public static class ScreenViews
        {
            public const string Settings = "Settings";
        }
    }

    /// <summary>
    /// A user property key, held apart from the per-area event property groups.
    /// </summary>
    public static class UserProperties
    {
        public const string UserNotificationsEnabled = "user_notifications_enabled";
    }

    public static class VehicleHistory
    {
        public static class ScreenViews
        {
            public const string VehicleHistoryDetailsPage = "Vehicle History Details";
            /// <summary>
            /// MOT is kept in capitals inside the otherwise title-case value.
            /// </summary>
            public const string VehicleHistoryFullMotHistory = "Vehicle History Full MOT History";
        }
    }

    public static class VehicleResearcher
    {
        public static class ScreenViews
        {
            public const string RemoveFromMyProductsConfirmation = "Remove From My Products Confirmation";
            public const string VehicleResearcherInProgress = "Vehicle Researcher In Progress";
            public const string VehicleResearcherSearch = "Vehicle Researcher Search";
        }
    }
}
