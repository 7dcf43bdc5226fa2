/*
 * Schedules a notification to appear after a delay. It sets an alarm that broadcasts to
 * LocalNotificationPublisher with the notification data, and any optional content, serialized to
 * JSON.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System.Threading;
using ZenvaRen.Core;
using ZenvaRen.Core.Notifications;
using ZenvaRen.Core.Services;
using Newtonsoft.Json;

namespace ZenvaRen.Mobile.Platforms.Services
{
    [Service(Exported = false)]
    public class LocalNotificationScheduler : ILocalNotificationScheduler
    {
        /// <summary>
        /// Seeded from Environment.TickCount and incremented atomically, so concurrent calls get
        /// distinct request codes.
        /// </summary>
        private static int _nextRequestCode = Environment.TickCount;

        /// <summary>
        /// Each schedule uses its own request code, so a new schedule does not replace a pending one
        /// with a matching intent.
        /// </summary>
        public void ScheduleLocalNotification(TimeSpan delay, NotificationData notificationData, object notificationContent = null)
        {
            var intent = new Intent(global::Android.App.Application.Context, typeof(LocalNotificationPublisher));
            intent.PutExtra(Strings.NotificationDataIntentKey, JsonConvert.SerializeObject(notificationData));

            if (notificationContent != null)
            {
                intent.PutExtra(Strings.NotificationContentIntentKey, JsonConvert.SerializeObject(notificationContent));
            }

            int requestCode = Interlocked.Increment(ref _nextRequestCode);
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(global::Android.App.Application.Context, requestCode, intent, PendingIntentFlags.OneShot | PendingIntentFlags.Immutable);

            // The delay is added to elapsed time since boot: 90 s scheduled at 1,000,000 ms fires
            // at 1,090,000 ms. ElapsedRealtimeWakeup counts deep sleep and wakes the device.
            long futureInMillis = SystemClock.ElapsedRealtime() + (long)delay.TotalMilliseconds;
            var notificationManager = AlarmManager.FromContext(global::Android.App.Application.Context);
            // With no AlarmManager, nothing is scheduled and no error is raised.
            notificationManager?.Set(AlarmType.ElapsedRealtimeWakeup, futureInMillis, pendingIntent);
        }
    }
}
