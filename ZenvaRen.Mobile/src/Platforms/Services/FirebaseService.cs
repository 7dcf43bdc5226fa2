/*
 * Receives Firebase Cloud Messaging callbacks for the app. A new token is handed to Braze and
 * triggers re-registration of notification topics. An incoming message is first offered to Braze;
 * otherwise its data payload becomes NotificationData and is posted as a local notification whose
 * tap opens MainActivity with the data serialized to JSON. Messages lacking a data payload, a
 * title or a message produce no notification.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using AndroidX.Core.App;
using Com.Braze;
using Com.Braze.Push;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Notifications;
using ZenvaRen.Core.Services;
using ZenvaRen.Mobile.Platforms.Android.Models;
using Firebase.Messaging;
using Newtonsoft.Json;
using System.Net;

namespace ZenvaRen.Mobile.Platforms.Services
{
    [Service(Exported = false)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FirebaseService : FirebaseMessagingService
    {
        public override void OnNewToken(string token)
        {
            base.OnNewToken(token);

            var braze = Braze.GetInstance(ApplicationContext);
            // When no Braze instance is returned, only the topic registration below runs.
            if (braze != null)
            {
                braze.RegisteredPushToken = token;
            }

            RegisterTopics();
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);

            if (BrazeFirebaseMessagingService.HandleBrazeRemoteMessage(this, message))
            {
                return; // Braze message was handled
            }

            var notificationData = new NotificationData();

            if (message.Data != null && message.Data.Count > 0)
            {
                // Type must be an integer string naming a defined NotificationType member.
                // Anything else, including a missing key, falls back to GeneralAlert.
                if (message.Data.TryGetValue("type", out var typeString)
                    && int.TryParse(typeString, out var typeValue)
                    && System.Enum.IsDefined(typeof(NotificationType), typeValue))
                {
                    notificationData.Type = (NotificationType)int.Parse(typeString);
                }
                else
                {
                    notificationData.Type = NotificationType.GeneralAlert;
                }

                if (message.Data.TryGetValue("title", out var title))
                {
                    notificationData.Title = title;
                }
                else
                {
                    // Without a title the message is dropped, and a missing message below is
                    // handled the same way.
                    return;
                }

                if (message.Data.TryGetValue("message", out var messageValue))
                {
                    notificationData.Message = messageValue;
                }
                else
                {
                    return;
                }

                if (message.Data.TryGetValue("registration", out var registration))
                {
                    notificationData.Registration = registration;
                }

                if (message.Data.TryGetValue("image", out var image))
                {
                    notificationData.Image = image;
                }

                // DestinationPage is set only when the key holds a string that Enum.TryParse
                // accepts; otherwise it keeps its default.
                if (message.Data.TryGetValue(Strings.NotificationDestinationUserInfoKey, out var destinationPageString)
                    && Enum.TryParse<DestinationPage>(destinationPageString, out var destinationPage))
                {
                    notificationData.DestinationPage = destinationPage;
                }

                SendLocalNotification(notificationData);
            }
        }

        private void SendLocalNotification(NotificationData data)
        {
            var intent = new Intent(this, typeof(MainActivity));
            intent.PutExtra(Strings.NotificationDataIntentKey, JsonConvert.SerializeObject(data));

            // The current time as a file-time count, truncated to its low 32 bits, serves as both
            // the PendingIntent request code and the notification tag. Notifications posted at
            // different instants therefore keep separate intents and do not replace one another.
            var notificationId = (int)DateTime.Now.ToFileTimeUtc();
            var pendingIntent = PendingIntent.GetActivity(this, notificationId, intent, PendingIntentFlags.OneShot | PendingIntentFlags.Immutable);

            // The group key joins the registration, when present, with the type name. For example,
            // registration AB12 and type GeneralAlert give weldaren-AB12-GeneralAlert, and no
            // registration gives weldaren-GeneralAlert.
            var builder = new NotificationCompat.Builder(this, AndroidNotificationChannel.Id)
                                                .SetContentTitle(data.Title)
                                                .SetSmallIcon(Resource.Drawable.ic_notification)
                                                .SetContentText(data.Message)
                                                .SetAutoCancel(true)
                                                .SetShowWhen(false)
                                                .SetGroup($"weldaren-{(!string.IsNullOrEmpty(data.Registration) ? $"{data.Registration}-" : string.Empty)}{data.Type.ToString()}")
                                                .SetContentIntent(pendingIntent);

            if (!string.IsNullOrWhiteSpace(data.Image))
            {
                // The image is downloaded synchronously before the notification is posted. A
                // failed download gives a null bitmap.
                builder.SetStyle(new NotificationCompat.BigPictureStyle().BigPicture(GetImageBitmapFromUrl(data.Image)));
            }

            var notificationManager = NotificationManager.FromContext(this);
            // Notifications are told apart by the tag, with the numeric id fixed at 0.
            notificationManager.Notify(notificationId.ToString(), 0, builder.Build());
        }

        private void RegisterTopics()
        {
            try
            {
                // Any failure while updating topic registrations is caught and reported through
                // analytics as a notifications error, so it does not leave OnNewToken.
                Container.Current.Resolve<INotificationRuntime>().UpdateAll();
            }
            catch (Exception ex)
            {
                var logger = Container.Current.Resolve<IAnalyticsService>();

                logger?.TrackError(TrackingEvents.Errors.NotificationsErrorType, string.Format(TrackingEvents.Errors.NotificationsErrorRegisteringDevice, ex.Message));
            }
        }

        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new WebClient())
            {                
                byte[] imageBytes;
                try
                {
                    // Only WebException is caught here; other exceptions from the download
                    // propagate to the caller.
                    imageBytes = webClient.DownloadData(url);
                }
                catch (WebException)
                {
                    return null;
                }

                // An empty body yields null, as does data BitmapFactory cannot decode.
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }

                webClient.Dispose();
            }

            return imageBitmap;
        }
    }
}
