using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Core.ViewModels.Quotes;

/// <summary>
/// The comparison site's quote journeys, one per product.
/// </summary>
internal static class QuoteLinks
{
    private const string Site = "https://comparesite.example/";

    public static WebAboutItem ForProduct(PolicyType policyType)
        => ToItem(Strings.GetAQuoteCTA, Site + policyType.ToString().ToLowerInvariant() + "/quote");

    /// <summary>
    /// A page of a quote the back end sent; null when there is none.
    /// </summary>
    public static WebAboutItem ToItem(string title, string url)
        => string.IsNullOrEmpty(url) ? null : new WebAboutItem { Title = title, Url = url, Copyright = string.Empty };
}
