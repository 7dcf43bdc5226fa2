namespace ZenvaRen.Core.Analytics;

/// <summary>
/// Started once when the app starts.
/// </summary>
public interface IAnalyticsProvider
{
    void Initialize();
}
