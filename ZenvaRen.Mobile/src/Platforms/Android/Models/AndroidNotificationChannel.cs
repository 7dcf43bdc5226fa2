/*
 * Fixed name, id and empty description used to describe an Android notification channel.
 */
namespace ZenvaRen.Mobile.Platforms.Android.Models
{
    public static class AndroidNotificationChannel
    {
        public static readonly string Name = "General";
        public static readonly string Id = "Com.Weldaren.NotificationChannel";
        public static readonly string Description = string.Empty;
    }
}
