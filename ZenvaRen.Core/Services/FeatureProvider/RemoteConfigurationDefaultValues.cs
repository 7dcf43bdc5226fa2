namespace ZenvaRen.Core.Services.FeatureProvider;

/// <summary>
/// The value of each remote setting until one is fetched. A key belongs to one table only.
/// </summary>
public static class RemoteConfigurationDefaultValues
{
    public const string CarFinanceEnabled = "car_finance_enabled";
    public const string UpdateAppEntireApp = "update_app_entire_app";

    public static IReadOnlyDictionary<string, bool> BooleanProperties { get; } = new Dictionary<string, bool>
    {
        { CarFinanceEnabled, true },
        { UpdateAppEntireApp, false },
    };

    public static IReadOnlyDictionary<string, double> DoubleProperties { get; } = new Dictionary<string, double>();

    public static IReadOnlyDictionary<string, long> LongProperties { get; } = new Dictionary<string, long>();

    public static IReadOnlyDictionary<string, string> StringProperties { get; } = new Dictionary<string, string>();
}
