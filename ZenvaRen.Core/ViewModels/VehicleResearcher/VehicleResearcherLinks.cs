/*
 * Builds the comparison site's vehicle pages as about items, each one the site address joined with
 * a path.
 */
using ZenvaRen.Core.Models;

namespace ZenvaRen.Core.ViewModels.VehicleResearcher;

/// <summary>
/// The comparison site's vehicle pages.
/// </summary>
internal static class VehicleResearcherLinks
{
    private const string Site = "https://comparesite.example/";

    public static WebAboutItem MotCentres { get; } = Item(Strings.SearchMots, "car/mot-centres");

    public static WebAboutItem BookService { get; } = Item(Strings.BookService, "car/servicing");

    public static WebAboutItem CarFinance { get; } = Item(Strings.GetFinanceQuote, "car-finance");

    /// <summary>
    /// The registration is percent-escaped, so spaces or symbols stay inside the query value; a
    /// null registration gives an empty reg value.
    /// </summary>
    public static WebAboutItem Valuation(string registration) => Item(Strings.VehicleValuationTitle, "car/valuation?reg=" + Uri.EscapeDataString(registration ?? ""));

    private static WebAboutItem Item(string title, string path) => new() { Title = title, Url = Site + path, Copyright = string.Empty };
}
