namespace ZenvaRen.Core.ViewModels.Quotes;

/// <summary>
/// One insurer's price of a quote.
/// </summary>
public class PriceViewModel
{
    /// <summary>
    /// The insurer.
    /// </summary>
    public string PrimaryLabel { get; init; }

    /// <summary>
    /// The annual price.
    /// </summary>
    public string SecondaryLabel { get; init; }

    public string TertiaryLabel { get; init; }

    public NamedCommand PrimaryCommand { get; init; }

    public bool IsPending { get; init; }
}

/// <summary>
/// A titled group of a quote's details.
/// </summary>
public class QuoteSummaryModel
{
    public string Title { get; init; }

    public IDictionary<string, string> Details { get; init; }
}
