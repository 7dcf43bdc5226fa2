/*
 * Sends analytics and crash-reporting data to Firebase on Android. Event and screen-view calls
 * first copy the caller's properties into a new dictionary and add a UTC timestamp. Screen views
 * also add the screen name. The copy is then turned into an Android Bundle, and its keys and the
 * event names pass through SanitiseString. User ids and the current screen name also go to
 * Crashlytics, and exceptions go only to Crashlytics.
 */
using Android.OS;
using ZenvaRen.Core.Analytics;
using Firebase.Analytics;
using Firebase.Crashlytics;
using Java.Lang;
using Microsoft.Maui.ApplicationModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ZenvaRen.Mobile.Platforms.Analytics
{
    public class FirebaseAnalyticsProvider : IAnalyticsService
    {
        /// <summary>
        /// One analytics instance is fetched from the application context when the provider is
        /// built, then reused for every call.
        /// </summary>
        private readonly FirebaseAnalytics firebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.AppContext);

        public void SetUserId(string userIdentifier)
        {
            firebaseAnalytics.SetUserId(userIdentifier);
            // Crashlytics receives an empty string in place of a null id, while Analytics is given
            // the value exactly as passed.
            FirebaseCrashlytics.Instance.SetUserId(userIdentifier ?? string.Empty);
        }

        public void SetUserNotificationPermissions(bool isEnabled)
        {
            // The flag is stored as bool.ToString(), so the property value is "True" or "False".
            firebaseAnalytics.SetUserProperty(TrackingEvents.UserProperties.UserNotificationsEnabled, isEnabled.ToString());
        }

        public void TrackEvent(string eventName, IDictionary<string, object> properties)
        {
            IDictionary<string, object> propertiesCopy = CreateNonNullCopy(properties);
            // Adding to the copy leaves the caller's dictionary unchanged; a caller-supplied
            // "timestamp" key makes Add throw ArgumentException.
            propertiesCopy.Add("timestamp", GetUtcDateNowString());
            firebaseAnalytics.LogEvent(SanitiseString(eventName), ConvertToBundle(propertiesCopy));
        }

        public void TrackException(System.Exception exception)
        {
            FirebaseCrashlytics.Instance.RecordException(Throwable.FromException(exception));
        }

        public void TrackView(string pageName, IDictionary<string, object> properties)
        {
            IDictionary<string, object> propertiesCopy = CreateNonNullCopy(properties);
            // As in TrackEvent, a caller key of "screen_name" or "timestamp" makes Add throw
            // ArgumentException.
            propertiesCopy.Add("screen_name", pageName);
            propertiesCopy.Add("timestamp", GetUtcDateNowString());
            firebaseAnalytics.LogEvent(FirebaseAnalytics.Event.ScreenView, ConvertToBundle(propertiesCopy));
            // Every screen view is also logged as a manual screen view event.
            firebaseAnalytics.LogEvent("manual_screen_view", ConvertToBundle(propertiesCopy));

            // Crashlytics keeps the last screen name as a custom key, so it is attached to later
            // crash reports.
            FirebaseCrashlytics.Instance.SetCustomKey("screen_name", pageName);
        }

        /// <summary>
        /// Converts IDictionary to Bundle.
        /// </summary>
        /// <param name="dictionary">The dictionary to convert.</param>
        /// <returns>A Bundle representing the dictionary.</returns>
        private Bundle ConvertToBundle(IDictionary<string, object>? dictionary)
        {
            Bundle newBundle = new Bundle();

            if (dictionary != null)
            {
                foreach (KeyValuePair<string, object> dictionaryEntry in dictionary)
                {
                    // Only double, bool and int keep their type; long, float, string and any other
                    // value are stored via ToString, and null is put as a null string. Sanitised
                    // keys that collide, such as "A B" and "a b", share one Bundle key, and the
                    // later entry wins.
                    if (dictionaryEntry.Value is double doubleParcableValue)
                    {
                        newBundle.PutDouble(SanitiseString(dictionaryEntry.Key), doubleParcableValue);
                    }
                    else if (dictionaryEntry.Value is bool boolParcableValue)
                    {
                        newBundle.PutBoolean(SanitiseString(dictionaryEntry.Key), boolParcableValue);
                    }
                    else if (dictionaryEntry.Value is int intParcableValue)
                    {
                        newBundle.PutInt(SanitiseString(dictionaryEntry.Key), intParcableValue);
                    }
                    else
                    {
                        newBundle.PutString(SanitiseString(dictionaryEntry.Key), dictionaryEntry.Value?.ToString());
                    }
                }
            }

            return newBundle;
        }

        private IDictionary<string, object> CreateNonNullCopy(IDictionary<string, object>? original)
        {
            // A new dictionary is returned even for null input, so callers can Add to it without
            // touching the original.
            Dictionary<string, object> copy = new Dictionary<string, object>();

            if (original != null)
            {
                foreach (KeyValuePair<string, object> property in original)
                {
                    copy.Add(property.Key, property.Value);
                }
            }

            return copy;
        }

        private string GetUtcDateNowString()
        {
            // The invariant culture keeps the pattern's separators fixed whatever the device
            // locale; the result has millisecond precision and no time-zone suffix.
            return DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts to lower case and replaces ": " and runs of whitespace with underscores.
        /// If the first character is a number then "z_" is prepended.
        /// This is due to Firebase restrictions.
        /// </summary>
        /// <param name="value">Value to sanitise.</param>
        /// <returns>A sanitised version of the value based on the above rules.</returns>
        private string SanitiseString(string value)
        {
            if (value != null)
            {
                value = value.ToLower();
                // Only the first character is tested: "3 Steps" becomes "3 steps", then "z_3
                // steps", then "z_3_steps" after the replacements below.
                if (value.Length > 0 && int.TryParse(value[0].ToString(), out _))
                {
                    value = "z_" + value;
                }

                // Replacing ": " before whitespace runs turns "Page View: Home" into "page
                // view_home" and then "page_view_home", so no colon is left.
                value = Regex.Replace(value, ": ", "_");
                value = Regex.Replace(value, @"\s+", "_");
                
                return value;
            }

            // Null input yields an empty string rather than null.
            return string.Empty;
        }
    }
}
