/*
 * Receives the broadcasts fired by LocalNotificationScheduler's alarms. It rebuilds an intent for
 * MainActivity carrying the notification data as JSON plus any content extra, then posts a
 * notification that opens that intent when tapped.
 */
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using ZenvaRen.Core;
using ZenvaRen.Core.Notifications;
using ZenvaRen.Mobile.Platforms.Android.Extensions;
using ZenvaRen.Mobile.Platforms.Android.Models;
using Newtonsoft.Json;

namespace ZenvaRen.Mobile.Platforms.Services
{
    [BroadcastReceiver(Exported = false)]
    public class LocalNotificationPublisher : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // Broadcasts without readable notification data are ignored.
            if (!intent.TryGetNotificationData(out var notificationData))
                return;

            var process = new Intent(context, typeof(MainActivity));
            process.PutExtra(Strings.NotificationDataIntentKey, JsonConvert.SerializeObject(notificationData));

            if (intent.TryGetNotificationContent(out var content))
            {
                process.PutExtra(Strings.NotificationContentIntentKey, content);
            }

            // Request code 0 with UpdateCurrent means notifications from this receiver share one
            // PendingIntent. Its extras are replaced by the most recent broadcast, because extras
            // do not make intents distinct.
            var pendingIntent = PendingIntent.GetActivity(context, 0, process, PendingIntentFlags.OneShot | PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);

            DisplayNotification(context, pendingIntent, notificationData);
        }

        private void DisplayNotification(Context context, PendingIntent pendingIntent, NotificationData notificationData)
        {
            // Unlike pushed notifications, these set no group and no image.
            var builder = new NotificationCompat.Builder(context, AndroidNotificationChannel.Id)
                                                .SetContentTitle(notificationData.Title)
                                                .SetContentText(notificationData.Message)
                                                .SetSmallIcon(Resource.Drawable.ic_notification)
                                                .SetAutoCancel(true)
                                                .SetShowWhen(false)
                                                .SetContentIntent(pendingIntent);

            var notificationManager = NotificationManager.FromContext(context);
            // A file-time string as the tag keeps each posted notification separate; the numeric
            // id is always 0.
            var notificationId = DateTime.Now.ToFileTimeUtc().ToString();
            notificationManager.Notify(notificationId, 0, builder.Build());
        }
    }
}
