using ZenvaRen.Core.Navigation;

namespace ZenvaRen.Core.Notifications;

/// <summary>
/// A push or local notification as the app routes it; passed between intents as JSON.
/// </summary>
public class NotificationData
{
    public NotificationType Type { get; set; }

    public string Title { get; set; }

    public string Message { get; set; }

    public string Registration { get; set; }

    public string Image { get; set; }

    public DestinationPage DestinationPage { get; set; }
}
