using ZenvaRen.Core.Notifications;

namespace ZenvaRen.Core.Services;

public interface IDeviceService
{
    RuntimePlatform GetRuntimePlatform();
}

public enum RuntimePlatform
{
    iOS,
    Android,
    Unknown
}

/// <summary>
/// Reads and writes whole text files; a missing file reads as null.
/// </summary>
public interface ITextFileService
{
    /// <summary>
    /// False when the text could not be written.
    /// </summary>
    Task<bool> OverwriteFileAsync(string fullFilePath, string newText);

    string ReadFile(string fullFilePath);

    Task<string> ReadFileAsync(string fullFilePath);
}

public interface IKeyboardService
{
    void HideKeyboard();
}

public interface IOpenSystemAppSettingsService
{
    /// <summary>
    /// Opens the system's settings page for this app.
    /// </summary>
    void OpenSystemAppSettings();
}

public interface ILocalNotificationScheduler
{
    /// <summary>
    /// Shows the notification after the delay; the content, if any, is handed on when it is tapped.
    /// </summary>
    void ScheduleLocalNotification(TimeSpan delay, NotificationData notificationData, object notificationContent = null);
}

public interface IPermissionManager
{
    /// <summary>
    /// The notification permission now and whenever it changes.
    /// </summary>
    IObservable<AuthorizationStatus> NotificationPermissionChanged { get; }

    bool HasNotificationsPermission { get; }

    Task<AuthorizationStatus> GetNotificationsPermission();

    /// <summary>
    /// Asks the user where the system requires it; true when granted.
    /// </summary>
    Task<bool> RequestNotificationsPermission();

    /// <summary>
    /// Reads the permission again, as the user may have changed it outside the app.
    /// </summary>
    void CheckSystemNotificationPermission();
}

public enum AuthorizationStatus
{
    Denied,
    Allowed,

    /// <summary>
    /// The same state as Allowed: the settings page checks for Authorized, Android reports Allowed.
    /// </summary>
    Authorized = Allowed
}

public interface IRatingAlertProvider
{
    /// <summary>
    /// Shows the store's rating prompt and puts the next one 30 days away.
    /// </summary>
    void ShowRatingAlert();
}
