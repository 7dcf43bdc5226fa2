/*
 * Handles topic subscription for the shared notification runtime on Android by sending subscribe
 * and unsubscribe requests to Firebase Cloud Messaging. The constructor only forwards its
 * dependencies to the base class.
 */
using Android.Gms.Extensions;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Services;
using Firebase.Messaging;

namespace ZenvaRen.Mobile.Platforms.Services
{
    public class AndroidNotificationRuntime : NotificationRuntime
    {
        public AndroidNotificationRuntime(INotificationTopicProvider notificationTopicProvider, IAppConfig appConfig, IAnalyticsService analyticsService, IPermissionManager permissionManager) : base(notificationTopicProvider, appConfig, analyticsService, permissionManager)
        {
        }

        protected override void SubscribeToTopic(string topic)
        {
            // The Play Services task is turned into a .NET task but never awaited, so this returns
            // before Firebase finishes the subscription.
            FirebaseMessaging.Instance.SubscribeToTopic(topic).AsAsync();
        }

        protected override void UnsubscribeFromTopic(string topic)
        {
            FirebaseMessaging.Instance.UnsubscribeFromTopic(topic).AsAsync();
        }
    }
}
