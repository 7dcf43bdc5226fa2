namespace ZenvaRen.Core.Analytics;

/// <summary>
/// Fans every call out to each provider, in the order given.
/// </summary>
public class AnalyticsService : IAnalyticsService, IAnalyticsProvider
{
    private static AnalyticsService current;

    private readonly IAnalyticsService[] providers;

    public AnalyticsService(IAnalyticsService[] providers)
    {
        this.providers = providers;
        current = this;
    }

    /// <summary>
    /// Handler for AppDomain.UnhandledException: the exception goes to the last created service,
    /// so it is lost if none was created yet.
    /// </summary>
    public static void UnhandledExceptions(object sender, UnhandledExceptionEventArgs e)
    {
        if (e.ExceptionObject is Exception exception)
        {
            current?.TrackException(exception);
        }
    }

    /// <summary>
    /// Initializes the providers that need it.
    /// </summary>
    public void Initialize()
    {
        foreach (var provider in providers.OfType<IAnalyticsProvider>())
        {
            provider.Initialize();
        }
    }

    public void SetUserId(string userIdentifier) => ForEach(p => p.SetUserId(userIdentifier));

    public void SetUserNotificationPermissions(bool isEnabled) => ForEach(p => p.SetUserNotificationPermissions(isEnabled));

    public void TrackEvent(string eventName, IDictionary<string, object> properties) => ForEach(p => p.TrackEvent(eventName, properties));

    public void TrackException(Exception exception) => ForEach(p => p.TrackException(exception));

    public void TrackView(string pageName, IDictionary<string, object> properties) => ForEach(p => p.TrackView(pageName, properties));

    private void ForEach(Action<IAnalyticsService> action)
    {
        foreach (var provider in providers)
        {
            action(provider);
        }
    }
}
