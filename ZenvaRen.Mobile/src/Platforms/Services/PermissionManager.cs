/*
 * Reports and requests notification permission on Android and publishes the status through a
 * BehaviorSubject seeded when the manager is created. Permission counts as allowed only when
 * notifications are enabled for the app and its channel is missing or not at importance None. On
 * API 33 and later, RequestNotificationsPermission goes through the MAUI runtime permission flow
 * and publishes the result. CheckSystemNotificationPermission re-reads the system state and
 * publishes it.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Android;
using Android.App;
using Android.OS;
using ZenvaRen.Core.Services;
using ZenvaRen.Mobile.Platforms.Android.Models;
using Microsoft.Maui.ApplicationModel;
using PermissionStatus = Microsoft.Maui.ApplicationModel.PermissionStatus;

namespace ZenvaRen.Mobile.Platforms.Services
{
    public class PermissionManager : IPermissionManager
    {
        private readonly BehaviorSubject<AuthorizationStatus> updateNotificationPermission;

        public PermissionManager()
        {
            updateNotificationPermission = new BehaviorSubject<AuthorizationStatus>(ConvertBoolToAuthorizationStatus(HasNotificationsPermission));
        }

        /// <summary>
        /// A new subscriber receives the latest status at once, then only values that differ from
        /// the previous one.
        /// </summary>
        public IObservable<AuthorizationStatus> NotificationPermissionChanged => updateNotificationPermission.DistinctUntilChanged();

        public bool HasNotificationsPermission
        {
            get
            {
                var notificationManager = (NotificationManager)Platform.AppContext.GetSystemService(global::Android.Content.Context.NotificationService);
                var account_notification_channel = notificationManager.GetNotificationChannel(AndroidNotificationChannel.Id);

                if (notificationManager.AreNotificationsEnabled())
                {
                    // A channel not yet created is treated as allowed, leaving the decision to the
                    // app-wide switch.
                    if (account_notification_channel == null)
                        return true;
                    else
                        return account_notification_channel.Importance != NotificationImportance.None;
                }

                return false;
            }
        }

        public async Task<AuthorizationStatus> GetNotificationsPermission()
        {
            return await Task.FromResult(ConvertBoolToAuthorizationStatus(HasNotificationsPermission));
        }

        public async Task<bool> RequestNotificationsPermission()
        {
            // Tiramisu is API 33, where posting notifications needs the runtime POST_NOTIFICATIONS
            // permission.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu)
            {
                var status = await Permissions.CheckStatusAsync<PostNotificationsPermission>();
                // When permission is already granted, Allowed is published and the method returns
                // without showing the system prompt.
                if (status == PermissionStatus.Granted)
                {
                    updateNotificationPermission.OnNext(ConvertBoolToAuthorizationStatus(status == PermissionStatus.Granted));

                    return true;
                }

                status = await Permissions.RequestAsync<PostNotificationsPermission>();
                // Any status other than Granted, such as Denied, is published as Denied.
                updateNotificationPermission.OnNext(ConvertBoolToAuthorizationStatus(status == PermissionStatus.Granted));

                return status == PermissionStatus.Granted;
            }
            else
            {
                // Before API 33 there is no runtime prompt, so the current state is returned
                // without publishing it.
                return await Task.FromResult(HasNotificationsPermission);
            }
        }

        public void CheckSystemNotificationPermission()
        {
            updateNotificationPermission.OnNext(ConvertBoolToAuthorizationStatus(HasNotificationsPermission));
        }

        private AuthorizationStatus ConvertBoolToAuthorizationStatus(bool allowed)
        {
            return allowed ? AuthorizationStatus.Allowed : AuthorizationStatus.Denied;
        }

        /// <summary>
        /// Maps the MAUI permission check and request onto the Android POST_NOTIFICATIONS
        /// permission, marked as a runtime permission.
        /// </summary>
        internal class PostNotificationsPermission : Permissions.BasePlatformPermission
        {
            public override (string androidPermission, bool isRuntime)[] RequiredPermissions => new List<(string androidPermission, bool isRuntime)>
    {
        (Manifest.Permission.PostNotifications, true),
    }.ToArray();
        }
    }
}
