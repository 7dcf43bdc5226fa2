namespace ZenvaRen.Core.Analytics;

/// <summary>
/// One analytics back end, or the fan-out over all of them.
/// </summary>
public interface IAnalyticsService
{
    void SetUserId(string userIdentifier);

    void SetUserNotificationPermissions(bool isEnabled);

    void TrackEvent(string eventName, IDictionary<string, object> properties);

    void TrackException(Exception exception);

    void TrackView(string pageName, IDictionary<string, object> properties);
}
