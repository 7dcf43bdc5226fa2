/*
 * Shorthand tracking calls on IAnalyticsService that each build a fresh property dictionary and
 * forward it to TrackEvent or TrackView.
 */
using ZenvaRen.Core.Notifications;

namespace ZenvaRen.Core.Analytics;

public static class AnalyticsServiceExtensions
{
    /// <summary>
    /// Tracked as an event named after the error type, carrying the message.
    /// </summary>
    public static void TrackError(this IAnalyticsService analyticsService, string errorType, string message)
        => analyticsService.TrackEvent(errorType, new Dictionary<string, object>
        {
            { TrackingEvents.GeneralEventProperties.Message, message }
        });

    /// <summary>
    /// The notification's Type and DestinationPage go in as their ToString() text, so the event
    /// carries strings rather than the original values.
    /// </summary>
    public static void TrackNotification(this IAnalyticsService analyticsService, NotificationData notificationData)
        => analyticsService.TrackEvent(TrackingEvents.Others.Events.NotificationReceived, new Dictionary<string, object>
        {
            { TrackingEvents.GeneralEventProperties.Type, notificationData.Type.ToString() },
            { TrackingEvents.GeneralEventProperties.Destination, notificationData.DestinationPage.ToString() }
        });

    /// <summary>
    /// A new empty dictionary is passed on each call, so the view is recorded with a non-null,
    /// empty property set.
    /// </summary>
    public static void TrackView(this IAnalyticsService analyticsService, string pageName)
        => analyticsService.TrackView(pageName, new Dictionary<string, object>());
}
