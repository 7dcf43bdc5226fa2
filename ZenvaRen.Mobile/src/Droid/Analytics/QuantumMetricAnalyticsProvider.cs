/*
 * Forwards analytics to the Quantum Metric SDK. Only user identity and page views are sent, each
 * as a custom event with a numbered id and a null event-type array; the other interface calls do
 * nothing here.
 */
using Com.Quantummetric.Instrument;
using ZenvaRen.Core.Analytics;

namespace ZenvaRen.Mobile.Droid.Analytics
{
    public class QuantumMetricAnalyticsProvider : IAnalyticsService
    {
        private const int UserIdEventId = 150;
        private const int NewPageEventId = 146;

        public void SetUserId(string userIdentifier)
        {
            // Null, empty or whitespace-only identifiers are dropped, so no event is sent for
            // them.
            if (!string.IsNullOrWhiteSpace(userIdentifier))
            {
                QuantumMetric.SendEvent(UserIdEventId, userIdentifier, (EventType[])null);
            }
        }

        public void SetUserNotificationPermissions(bool isEnabled) { }

        public void TrackEvent(string eventName, IDictionary<string, object> properties)
        {
        }

        public void TrackException(Exception exception)
        {
        }

        public void TrackView(string pageName, IDictionary<string, object> properties)
        {
            // A page view sends two things: a custom event carrying the page name, then the SDK's
            // own new-page signal.
            QuantumMetric.SendEvent(NewPageEventId, pageName, (EventType[])null);
            QuantumMetric.SendNewPageNamed(pageName);
        }
    }
}
