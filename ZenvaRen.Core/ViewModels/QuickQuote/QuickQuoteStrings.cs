/*
 * Holds the fixed English texts for the quick quote buttons, calls to action and validation
 * messages, as part of the shared Strings class.
 */
namespace ZenvaRen.Core;

/// <summary>
/// The texts of the quick quote view models.
/// </summary>
public static partial class Strings
{
    public const string ContinueCta = "Continue";
    public const string GetAQuoteOnOurWebsite = "Get a quote on our website";
    public const string CarQuickQuote = "Car quick quote";
    public const string HomeQuickQuote = "Home quick quote";
    public const string EnterAValidRegistration = "Enter a valid registration";
    public const string EnterAValidEmail = "Enter a valid email address";
    public const string ChooseAnAnswer = "Choose an answer";
}
