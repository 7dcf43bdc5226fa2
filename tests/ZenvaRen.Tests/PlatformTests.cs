using Android.Content;
using ZenvaRen.Core;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Notifications;
using ZenvaRen.Mobile.Platforms.Android.Extensions;
using Xunit;

namespace ZenvaRen.Tests.Platforms;

public class PlatformTests
{
    [Fact]
    public void Notification_intent_extras_parse_to_notification_data()
    {
        var intent = new Intent().PutExtra("type", "3").PutExtra("title", "Price drop").PutExtra("message", "Your quote fell")
            .PutExtra("registration", "AB12CDE").PutExtra(Strings.NotificationDestinationUserInfoKey, "Rewards");
        Assert.True(intent.TryGetNotificationDataFromNotificationIntent(out var data));
        Assert.Equal((NotificationType.QuoteMatch, "Price drop", "Your quote fell", "AB12CDE", DestinationPage.Rewards),
            (data.Type, data.Title, data.Message, data.Registration, data.DestinationPage));

        // An undefined type falls back to Unspecified; without a message there is no notification.
        Assert.False(new Intent().PutExtra("type", "99").PutExtra("title", "Price drop").TryGetNotificationDataFromNotificationIntent(out data));
        Assert.Equal(NotificationType.Unspecified, data.Type);
    }
}
