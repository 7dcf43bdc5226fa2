using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Core.ViewModels.Quotes.QuoteCardViewModels;

/// <summary>
/// One quote on the quotes tab, with its best prices.
/// </summary>
public class QuoteCardViewModel : BaseViewModel
{
    public PolicyType PolicyType { get; init; }

    public string ProductTitle { get; init; }

    public string FormattedQuoteDate { get; init; }

    /// <summary>
    /// UTC.
    /// </summary>
    public DateTime QuoteDate { get; init; }

    /// <summary>
    /// True while the first prices are still being found.
    /// </summary>
    public bool IsInitialState { get; init; }

    public bool IsPending { get; init; }

    public IconImageVariant IconImageVariant { get; init; }

    public string PrimaryLabel { get; init; }

    public string SecondaryLabel { get; init; }

    public string TertiaryLabel { get; init; }

    public NamedCommand PrimaryCommand { get; init; }

    /// <summary>
    /// Null when the quote cannot be edited.
    /// </summary>
    public NamedCommand ViewAndEditDetailsCommand { get; init; }

    public List<QuoteSummaryModel> QuoteSummary { get; init; }

    public IDictionary<string, string> QuoteOverviewDetails { get; init; }

    public string PricesTitle { get; init; }

    public IList<PriceViewModel> Prices { get; init; }
}
