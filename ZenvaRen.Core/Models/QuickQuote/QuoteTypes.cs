namespace ZenvaRen.Core.Models.QuickQuote;

public enum QuoteTypes
{
    Motor,
    Home
}

/// <summary>
/// The user's motor, home and van quotes, gathered for the quick quote pages.
/// </summary>
public class QuoteResults
{
    public int CarQuoteTotalResultsCount { get; set; }

    public int HomeQuoteTotalResultsCount { get; set; }

    public int VanQuoteTotalResultsCount { get; set; }
}
