namespace ZenvaRen.Core.Config;

/// <summary>
/// Keys sent to the back ends and SDKs. These are placeholders: the real keys are not part of the
/// source.
/// </summary>
public static class ApiKeys
{
    public const string MobileBFFSubscriptionKey = "YOUR_MOBILE_BFF_SUBSCRIPTION_KEY";
    public const string QuickQuoteSubscriptionKey = "YOUR_QUICK_QUOTE_SUBSCRIPTION_KEY";
    public const string RunningCostsSubscriptionKey = "YOUR_RUNNING_COSTS_SUBSCRIPTION_KEY";
    public const string CarFinanceSubscriptionKey = "YOUR_CAR_FINANCE_SUBSCRIPTION_KEY";
    public const string QuantumMetricSubscriptionUid = "YOUR_QUANTUM_METRIC_SUBSCRIPTION_UID";
    public const string AppConfigurationConnectionString = "YOUR_APP_CONFIGURATION_CONNECTION_STRING";
}
