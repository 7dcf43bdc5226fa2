using ZenvaRen.Core.Models;

namespace ZenvaRen.Core.ViewModels;

/// <summary>
/// The app's own web pages that view models offer.
/// </summary>
internal static class WebLinks
{
    private const string Site = "https://comparesite.example/";

    public static WebAboutItem ContactUs { get; } = Item(Strings.ContactTitle, "help/contact-us");

    public static WebAboutItem PrivacyPolicy { get; } = Item(Strings.PrivacyPolicy, "privacy-policy");

    public static WebAboutItem TermsAndConditions { get; } = Item(Strings.RewardsTermsAndConditions, "terms-and-conditions");

    public static WebAboutItem MyAccount { get; } = Item(Strings.MyAccount, "my-account");

    public static WebAboutItem Faqs { get; } = Item(Strings.Faqs, "help/app");

    /// <summary>
    /// The app's page in the store, where an update is installed.
    /// </summary>
    public static WebAboutItem AppStore { get; } = new()
    {
        Title = Strings.UpdateApp, Url = "https://play.google.com/store/apps/details?id=com.weldaren",
        ExternalCallToAction = true
    };

    public static Uri ShareApp { get; } = new(Site + "app");

    /// <summary>
    /// The full finance quote for the vehicle, on the partner's site.
    /// </summary>
    public static WebAboutItem CarFinance(string registration)
        => Item(Strings.CompleteFinanceQuote, "car-finance?registration=" + Uri.EscapeDataString(registration ?? string.Empty));

    private static WebAboutItem Item(string title, string path)
        => new() { Title = title, Url = Site + path, Copyright = string.Empty };
}
