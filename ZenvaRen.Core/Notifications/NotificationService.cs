using System.Reactive.Subjects;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Core.Notifications;

/// <summary>
/// Takes in the notifications the app receives.
/// </summary>
public interface INotificationHandler
{
    void Handle(NotificationData notificationData);
}

/// <summary>
/// Passes received notifications on to the screens, and names the push topics with whether the
/// user allows each.
/// </summary>
public class NotificationService : INotificationTopicProvider, INotificationHandler
{
    private readonly IAppConfig appConfig;
    private readonly Subject<NotificationData> notificationReceived = new();

    public NotificationService(IAppConfig appConfig)
    {
        this.appConfig = appConfig;
    }

    public IObservable<NotificationData> OnNotificationReceived => notificationReceived;

    public void Handle(NotificationData notificationData) => notificationReceived.OnNext(notificationData);

    public IReadOnlyDictionary<string, bool> GetTopics() => new Dictionary<string, bool>
    {
        { "insurance", appConfig.InsuranceNotificationsAllowed },
        { "service", appConfig.ServiceNotificationsAllowed },
        { "tax", appConfig.TaxNotificationsAllowed },
        { "mot", appConfig.MotNotificationsAllowed },
        { "reminders", appConfig.RemindersNotificationsAllowed },
        { "marketing", appConfig.MarketingNotificationsAllowed },
    };
}
