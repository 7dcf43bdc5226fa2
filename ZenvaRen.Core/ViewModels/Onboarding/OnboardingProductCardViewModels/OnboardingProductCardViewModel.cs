using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Core.ViewModels.Onboarding.OnboardingProductCardViewModels;

/// <summary>
/// A recent quote offered during onboarding as a product to be reminded about.
/// </summary>
public class OnboardingProductCardViewModel
{
    public PolicyType PolicyType { get; init; }

    public string ProductTitle { get; init; }

    /// <summary>
    /// The vehicle's, for vehicle quotes.
    /// </summary>
    public string Registration { get; init; }

    public IDictionary<string, string> QuoteOverviewDetails { get; init; }

    public DateTime QuoteDate { get; init; }

    /// <summary>
    /// False for a product the user has no recent quote for.
    /// </summary>
    public bool HasQuote { get; init; }
}
