using System.Diagnostics;
using ZenvaRen.Core.Analytics;

namespace ZenvaRen.Mobile.Analytics
{
    /// <summary>
    /// The App Center provider of the analytics fan-out. No App Center SDK is referenced, so its
    /// events go to the trace log.
    /// </summary>
    public class AppCenterAnalyticsProvider : IAnalyticsService
    {
        public void SetUserId(string userIdentifier) => Trace.WriteLine($"AppCenter user: {userIdentifier}");

        public void SetUserNotificationPermissions(bool isEnabled) => Trace.WriteLine($"AppCenter notifications enabled: {isEnabled}");

        public void TrackEvent(string eventName, IDictionary<string, object> properties) =>
            Trace.WriteLine($"AppCenter event: {eventName} {Describe(properties)}");

        public void TrackException(Exception exception) => Trace.WriteLine($"AppCenter error: {exception}");

        public void TrackView(string pageName, IDictionary<string, object> properties) =>
            Trace.WriteLine($"AppCenter view: {pageName} {Describe(properties)}");

        private static string Describe(IDictionary<string, object> properties) =>
            properties == null ? string.Empty : string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}"));
    }
}
