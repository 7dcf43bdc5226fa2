/*
 * Drives the Braze SDK's current user on Android, using the application context captured at
 * construction for every GetInstance call. Changing user and refreshing the token both leave the
 * user opted in to push notifications, while signing out unsubscribes them.
 */
using Android.Content;
using Android.Runtime;
using Com.Braze.Enums;
using ZenvaRen.Core.Services.Braze;

namespace ZenvaRen.Mobile.Droid.Services;

public class BrazeUserService : IBrazeUserService
{
    private readonly Context applicationContext;
    private string currentUserId;

    public BrazeUserService()
    {
        applicationContext = Android.App.Application.Context;
    }

    public void ChangeToCurrentUser(string userId, string token)
    {
        // Repeating a call for the same id only re-applies the signature instead of calling
        // ChangeUser again. currentUserId starts null, so the first call with a non-null id always
        // changes user.
        if (currentUserId == userId)
        {
            RefreshCurrentUsersToken(token);
            return;
        }

        Com.Braze.Braze.GetInstance(applicationContext)?.ChangeUser(userId, token);
        currentUserId = userId;
        Com.Braze.Braze.GetInstance(applicationContext)?.CurrentUser.SetPushNotificationSubscriptionType(NotificationSubscriptionType.OptedIn);
    }

    public void RefreshCurrentUsersToken(string token)
    {
        Com.Braze.Braze.GetInstance(applicationContext)?.SetSdkAuthenticationSignature(token);
        Com.Braze.Braze.GetInstance(applicationContext)?.CurrentUser.SetPushNotificationSubscriptionType(NotificationSubscriptionType.OptedIn);
    }

    public void SignCurrentUserOut()
    {
        // The SDK user is not changed here; only the push subscription is switched to
        // Unsubscribed.
        Com.Braze.Braze.GetInstance(applicationContext)?.CurrentUser.SetPushNotificationSubscriptionType(NotificationSubscriptionType.Unsubscribed);
    }
}
