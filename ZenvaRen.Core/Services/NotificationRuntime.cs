using ZenvaRen.Core.Analytics;

namespace ZenvaRen.Core.Services;

public interface INotificationTopicProvider
{
    /// <summary>
    /// Every push topic, with whether the user allows it.
    /// </summary>
    IReadOnlyDictionary<string, bool> GetTopics();
}

public interface INotificationRuntime
{
    /// <summary>
    /// Brings the push topic subscriptions in line with the settings and the permission.
    /// </summary>
    void UpdateAll();
}

/// <summary>
/// Decides the topic subscriptions; the platform makes them.
/// </summary>
public abstract class NotificationRuntime : INotificationRuntime
{
    private readonly INotificationTopicProvider notificationTopicProvider;
    private readonly IAppConfig appConfig;
    private readonly IAnalyticsService analyticsService;
    private readonly IPermissionManager permissionManager;

    protected NotificationRuntime(INotificationTopicProvider notificationTopicProvider, IAppConfig appConfig,
        IAnalyticsService analyticsService, IPermissionManager permissionManager)
    {
        this.notificationTopicProvider = notificationTopicProvider;
        this.appConfig = appConfig;
        this.analyticsService = analyticsService;
        this.permissionManager = permissionManager;
    }

    /// <summary>
    /// A topic is subscribed when notifications are allowed overall, by the system and for it;
    /// every other topic is unsubscribed. A failure is reported and the next topic tried.
    /// </summary>
    public void UpdateAll()
    {
        var allowed = appConfig.AllNotificationsAllowed && permissionManager.HasNotificationsPermission;
        foreach (var (topic, topicAllowed) in notificationTopicProvider.GetTopics())
        {
            try
            {
                if (allowed && topicAllowed)
                {
                    SubscribeToTopic(topic);
                }
                else
                {
                    UnsubscribeFromTopic(topic);
                }
            }
            catch (Exception ex)
            {
                analyticsService.TrackError(TrackingEvents.Errors.NotificationsErrorType,
                    string.Format(TrackingEvents.Errors.NotificationsErrorRegisteringDevice, ex.Message));
            }
        }
    }

    protected abstract void SubscribeToTopic(string topic);

    protected abstract void UnsubscribeFromTopic(string topic);
}

/// <summary>
/// Updates the topic subscriptions whenever the notification permission changes, from its
/// creation at start-up on.
/// </summary>
public class NotificationSyncService
{
    public NotificationSyncService(INotificationRuntime notificationRuntime, IPermissionManager permissionManager)
    {
        permissionManager.NotificationPermissionChanged.Subscribe(_ => notificationRuntime.UpdateAll());
    }
}

/// <summary>
/// Looks after the user's notification choices.
/// </summary>
public interface INotificationPermissionManager
{
}

public class NotificationPermissionManager : INotificationPermissionManager
{
}

/// <summary>
/// A permission manager that also tells analytics whether the user gets notifications.
/// </summary>
public class UserAnalyticsPermissionManager : IPermissionManager
{
    private readonly IPermissionManager inner;

    public UserAnalyticsPermissionManager(IPermissionManager inner, IAnalyticsService analyticsService)
    {
        this.inner = inner;
        inner.NotificationPermissionChanged.Subscribe(status =>
            analyticsService.SetUserNotificationPermissions(status != AuthorizationStatus.Denied));
    }

    public IObservable<AuthorizationStatus> NotificationPermissionChanged => inner.NotificationPermissionChanged;

    public bool HasNotificationsPermission => inner.HasNotificationsPermission;

    public Task<AuthorizationStatus> GetNotificationsPermission() => inner.GetNotificationsPermission();

    public Task<bool> RequestNotificationsPermission() => inner.RequestNotificationsPermission();

    public void CheckSystemNotificationPermission() => inner.CheckSystemNotificationPermission();
}
