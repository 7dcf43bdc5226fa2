/*
 * Checks the Android notification code on the device library the tests run on. It covers parsing
 * notification data from intent extras, posting a notification from a Firebase data message whose
 * content intent leads to its destination, and posting a scheduled local notification once its
 * alarm fires. ShowingNotifications grants the notification permission and creates the app's
 * channel before each posting test, and the tests find what was posted by its title in the
 * manager's Posted list.
 */
using System.Reflection;
using Android;
using Android.App;
using Android.Content;
using Android.Stubs;
using Firebase.Messaging;
using ZenvaRen.Core;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Notifications;
using ZenvaRen.Mobile.Platforms.Android.Extensions;
using ZenvaRen.Mobile.Platforms.Android.Models;
using ZenvaRen.Mobile.Platforms.Services;
using Xunit;

namespace ZenvaRen.Tests.Platforms;

/// <summary>These post and grant on the device stand-in the app-starting tests use, so they join their collection.</summary>
[Collection("Container.Current")]
public class PlatformTests
{
    [Fact]
    public void Notification_intent_extras_parse_to_notification_data()
    {
        // Type 3 parses as QuoteMatch, and the destination extra parses as the matching
        // DestinationPage.
        var intent = new Intent().PutExtra("type", "3").PutExtra("title", "Price drop").PutExtra("message", "Your quote fell")
            .PutExtra("registration", "AB12CDE").PutExtra(Strings.NotificationDestinationUserInfoKey, "Rewards");
        Assert.True(intent.TryGetNotificationDataFromNotificationIntent(out var data));
        Assert.Equal((NotificationType.QuoteMatch, "Price drop", "Your quote fell", "AB12CDE", DestinationPage.Rewards),
            (data.Type, data.Title, data.Message, data.Registration, data.DestinationPage));

        // An undefined type falls back to Unspecified; without a message there is no notification.
        Assert.False(new Intent().PutExtra("type", "99").PutExtra("title", "Price drop").TryGetNotificationDataFromNotificationIntent(out data));
        // data is still filled in when parsing fails, so its type can be checked.
        Assert.Equal(NotificationType.Unspecified, data.Type);
    }

    [Fact]
    public void Data_push_posts_a_notification_that_opens_its_destination()
    {
        var notifications = ShowingNotifications();
        // Deliver hands the message to the messaging service as a received push, with all its
        // fields in the data payload.
        FirebaseMessagingService.Deliver(new RemoteMessage(new Dictionary<string, string>
        {
            ["type"] = "3", ["title"] = "Quote match", ["message"] = "A cheaper quote", ["registration"] = "AB12CDE",
            [Strings.NotificationDestinationUserInfoKey] = "QuickQuote",
        }));
        // Posted may hold notifications from other tests, so the last one with this title is
        // taken.
        var posted = notifications.Posted.Last(p => p.Notification.Title == "Quote match").Notification;
        Assert.Equal(("A cheaper quote", "weldaren-AB12CDE-QuoteMatch", AndroidNotificationChannel.Id), (posted.Text, posted.Group, posted.ChannelId));
        // The PendingIntent's wrapped Intent is read through its non-public Intent property.
        var opens = (Intent)typeof(PendingIntent).GetProperty("Intent", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(posted.ContentIntent)!;
        // The intent the notification opens carries the notification data, including the
        // QuickQuote destination.
        Assert.True(opens.TryGetNotificationData(out var data));
        Assert.Equal(DestinationPage.QuickQuote, data.DestinationPage);
    }

    [Fact]
    public async Task Scheduled_local_notification_posts_after_its_delay()
    {
        var notifications = ShowingNotifications();
        // Taken before scheduling, so the alarm's trigger time must be at least 300 ms after it.
        var now = Android.OS.SystemClock.ElapsedRealtime();
        new LocalNotificationScheduler().ScheduleLocalNotification(TimeSpan.FromMilliseconds(300),
            new NotificationData { Type = NotificationType.GeneralAlert, Title = "Reminder", Message = "MOT due" });
        Assert.Contains(AlarmManager.FromContext(Application.Context)!.Pending, alarm => alarm.TriggerAtMillis >= now + 300);
        // Nothing is posted straight away; the notification appears only once the alarm fires.
        Assert.DoesNotContain(notifications.Posted, p => p.Notification.Title == "Reminder");
        // Polls every 50 ms for up to 5 s.
        for (var waited = 0; waited < 5000 && !notifications.Posted.Any(p => p.Notification.Title == "Reminder"); waited += 50)
        {
            await Task.Delay(50);
        }
        Assert.Contains(notifications.Posted, p => p.Notification.Title == "Reminder" && p.Notification.Text == "MOT due");
    }

    /// <summary>Notifications allowed and the app's channel made, as MainActivity does at start.</summary>
    private static NotificationManager ShowingNotifications()
    {
        AndroidDevice.GrantedPermissions.Add(Manifest.Permission.PostNotifications);
        var manager = NotificationManager.FromContext(Application.Context);
        // The channel is created with the same id the posted notification is expected to carry.
        manager.CreateNotificationChannel(new NotificationChannel(AndroidNotificationChannel.Id, AndroidNotificationChannel.Name, NotificationImportance.High));
        return manager;
    }
}
