/*
 * Holds the view models' fixed texts as constants in a partial class, so they join the other
 * Strings parts under one name, such as the search and MOT texts the researcher pages use. Texts
 * with numbered placeholders are templates for string.Format: a caller must supply every argument,
 * and a template shown without formatting displays the braces literally.
 */
namespace ZenvaRen.Core;

/// <summary>
/// The texts the view models put on buttons and cards.
/// </summary>
public static partial class Strings
{
    public const string SignIn = "Sign in";
    public const string CreateAccount = "Create an account";
    /// <summary>
    /// Yes and No also render the vehicle's export marker flag.
    /// </summary>
    public const string Yes = "Yes";
    public const string No = "No";
    public const string PrivacyPolicy = "Privacy policy";
    public const string Faqs = "Questions and answers";
    public const string UpdateApp = "Update the app";
    public const string ValidEmailIsRequired = "Enter a valid email address";
    public const string ValidPostcodeIsRequired = "Enter a valid postcode";
    public const string ValidAgeIsRequired = "Enter an age from 17 to 99";
    public const string AnswerIsRequired = "Choose an answer";
    public const string Valid = "Valid";
    public const string Invalid = "Not valid";
    public const string None = "None";
    public const string On = "On";
    public const string Off = "Off";
    public const string Change = "Change";
    public const string MakeAndModel = "Make and model";
    public const string StartDate = "Start date";
    public const string Destination = "Destination";
    public const string PostcodeLabel = "Postcode";
    public const string Policy = "Policy";
    public const string Expired = "Expired";
    /// <summary>
    /// Ends with a space so that text appended to it stays separated.
    /// </summary>
    public const string DueIn = "Due in ";
    public const string ViewQuote = "View quote";
    public const string ViewDetails = "View details";
    public const string BookAnMot = "Book an MOT";
    public const string BookAService = "Book a service";
    public const string TaxYourVehicle = "Tax your vehicle";
    public const string Welcome = "Welcome";
    public const string Provider = "Provider";
    public const string ReminderNotifications = "Reminders";
    public const string ReminderNotificationsDescription = "Tell me before my products are due for renewal.";
    public const string MarketingNotifications = "Offers and news";
    public const string MarketingNotificationsDescription = "Tell me about offers and new features.";
    /// <summary>
    /// The settings page fills {0} with today's year, so the notice follows the device clock.
    /// </summary>
    public const string CopyrightMessage = "© {0} Weldaren";
    /// <summary>
    /// The settings page fills {0} with the app version provider's value.
    /// </summary>
    public const string AppVersion = "Version {0}";
    public const string MyAccount = "Your account";
    public const string Back = "Back";
    public const string Next = "Next";
    public const string OnboardingReminders = "All your renewal dates in one place";
    public const string OnboardingQuotes = "Quick quotes from the details you already gave us";
    public const string OnboardingNotifications = "Get reminded before things renew";
    public const string OnboardingGetStarted = "Let's get started";
    public const string YesPlease = "Yes please";
    public const string QuotePendingState = "Pending";
    public const string QuotePricedState = "Priced";
    public const string NoThanks = "No thanks";
    public const string MotQuestionTitle = "Want a reminder before the MOT is due?";
    /// <summary>
    /// {0} takes the date text as the caller formats it; this template does not format it.
    /// </summary>
    public const string MotQuestionText = "We'll use the MOT date of {0}.";
    public const string AutoRenewalQuestionTitle = "Does your insurance renew by itself?";
    public const string AutoRenewalQuestionText = "Renewing without comparing often costs more. We can remind you before it renews.";
    public const string CarFinanceRequestedTitle = "Your finance quote is on its way";
    public const string CarFinanceRequestedText = "We'll send it to you in a notification.";
    public const string CarFinanceReadyMessage = "Your finance quote for {0} is ready.";
    public const string FinanceQuoteUnavailable = "We couldn't get a finance quote for this vehicle.";
    public const string WelcomeName = "Hi {0}";
    public const string ToolsVehicleCheck = "Vehicle check";
    public const string ToolsVehicleCheckDescription = "See a vehicle's MOT history, tax and running costs.";
    public const string ToolsFuelPricesDescription = "Find the cheapest fuel near you.";
    public const string ToolsEvChargingPointsDescription = "Find a charging point for your electric car.";
    public const string CompareDeals = "Compare deals";
    /// <summary>
    /// These two texts carry HTML paragraph and bold tags rather than plain text.
    /// </summary>
    public const string MoreWaysToSaveEnergy = "<p>Could you pay less for your <b>gas and electricity</b>? Compare tariffs in a few minutes.</p>";
    public const string MoreWaysToSaveBroadband = "<p>Is your <b>broadband</b> contract ending? Compare deals and switch.</p>";
    /// <summary>
    /// The four renewal templates take one argument, the same {0} in each, placed inside the
    /// sentence.
    /// </summary>
    public const string RenewalTitle = "Has your {0} renewed?";
    public const string RenewalPositive = "Yes, my {0} has renewed";
    public const string RenewalNegative = "No, I no longer have this {0}";
    public const string RenewalRemoved = "Your {0} reminder has been deleted";
    public const string RenewalRemoveQuestion = "Do you want to delete your {0} reminder?";
    /// <summary>
    /// Takes four arguments in order: the amount borrowed, the number of months, the rate and the
    /// total repayable. {0:N2} and {3:N2} give group separators and two decimals, so in an English
    /// culture 12000 shows as 12,000.00 and 1.5 as 1.50. The pound sign and percent sign are
    /// literal text outside the braces.
    /// </summary>
    public const string CarFinanceDisclaimer = "Representative example: borrowing £{0:N2} over {1} months at {2}% APR (fixed), total amount repayable £{3:N2}. Finance is subject to status.";
}
