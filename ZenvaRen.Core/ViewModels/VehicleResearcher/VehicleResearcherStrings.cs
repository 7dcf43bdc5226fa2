namespace ZenvaRen.Core;

/// <summary>
/// The texts of the vehicle researcher view models.
/// </summary>
public static partial class Strings
{
    public const string VehicleHistoryTab = "Vehicle history";
    public const string SearchMots = "Find an MOT centre";
    public const string BookService = "Book a service";
    public const string GetFinanceQuote = "Get a finance quote";
    public const string RunningCostsUpdated = "Running costs updated";
    public const string Search = "Search";
}
