/*
 * Reads notification information out of Android intents. One path expects a whole NotificationData
 * serialized as JSON in a single extra. Another builds NotificationData field by field from
 * separate string extras such as title and message. The remaining helpers read a raw content
 * string or an enum-valued extra.
 */
using Android.Content;
using ZenvaRen.Core;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Notifications;
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;

namespace ZenvaRen.Mobile.Platforms.Android.Extensions
{
    public static class IntentExtensions
    {
        public static bool TryGetNotificationData(this Intent intent, [MaybeNullWhen(false)] out NotificationData data)
        {
            // An absent extra and malformed JSON both give false with data set to null;
            // JsonException is the only failure caught.
            string json = intent.GetStringExtra(Strings.NotificationDataIntentKey);
            if (json == null)
            {
                data = null;
                return false;
            }

            try
            {
                data = JsonConvert.DeserializeObject<NotificationData>(json);
            }
            catch (JsonException)
            {
                data = null;
                return false;
            }
            return true;
        }

        public static bool TryGetNotificationContent(this Intent intent, [MaybeNullWhen(false)] out string content)
        {
            string notification = intent.GetStringExtra(Strings.NotificationContentIntentKey);
            if (notification == null)
            {
                content = null;
                return false;
            }

            content = notification;
            return true;
        }

        public static T? GetEnumExtra<T>(this Intent intent, string extraKey) where T : struct
        {
            // An absent extra gives null; a value that is present is converted through its string
            // form with ToEnum.
            var extra = intent.Extras.Get(extraKey);
            if (extra == null)
            {
                return null;
            }

            return extra.ToString().ToEnum<T>();
        }

        public static bool TryGetNotificationDataFromNotificationIntent(this Intent intent, out NotificationData data)
        {
            // Data is allocated up front, so it is non-null on every return; on a false return it
            // may already hold the type and title.
            data = new NotificationData();
            if (intent.Extras != null)
            {
                var type = intent.HasExtra("type") ? intent.GetStringExtra("type") : string.Empty;
                // The type extra must be a numeric string naming a defined NotificationType;
                // "abc", a missing extra or an undefined number all fall back to Unspecified.
                if (int.TryParse(type, out var enumInt) && Enum.IsDefined(typeof(NotificationType), enumInt))
                {
                    data.Type = (NotificationType)int.Parse(type);
                }
                else
                {
                    data.Type = NotificationType.Unspecified;
                }

                // Title and message are required, and if either is missing the method returns
                // false.
                if (intent.HasExtra("title"))
                {
                    data.Title = intent.GetStringExtra("title");
                }
                else
                {
                    return false;
                }

                if (intent.HasExtra("message"))
                {
                    data.Message = intent.GetStringExtra("message");
                }
                else
                {
                    return false;
                }

                // Registration and destination are optional; a destination string that
                // Enum.TryParse cannot read leaves DestinationPage unchanged.
                if (intent.HasExtra("registration"))
                {
                    data.Registration = intent.GetStringExtra("registration");
                }

                if (intent.HasExtra(Strings.NotificationDestinationUserInfoKey))
                {
                    if (Enum.TryParse<DestinationPage>(intent.GetStringExtra(Strings.NotificationDestinationUserInfoKey), out var destination))
                    {
                        data.DestinationPage = destination;
                    }
                }

                return true;
            }
            return false;
        }
    }
}
