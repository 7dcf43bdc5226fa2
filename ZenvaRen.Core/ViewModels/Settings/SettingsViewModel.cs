using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.Braze;

namespace ZenvaRen.Core.ViewModels.Settings;

/// <summary>
/// The settings tab: sign-in and sign-out, the notification settings, help pages, sharing the app
/// and its version.
/// </summary>
public class SettingsViewModel : BaseAuthenticationPageViewModel
{
    private readonly IPermissionManager permissionManager;
    private readonly IOpenSystemAppSettingsService openSystemAppSettingsService;
    private readonly IBrazeUserService brazeUserService;
    private readonly Subject<Unit> signOut = new();
    private readonly Subject<object> selectedAboutItem = new();
    private readonly Subject<Unit> shouldAskForNavigationToSystemNotifications = new();
    private readonly Subject<Uri> shouldShareApp = new();
    private readonly Subject<Unit> unableToSignOut = new();
    private readonly Subject<Unit> shouldNavigateToSampleComponents = new();
    private TogglableSettingsOptionViewModel waitingForPermission;
    private bool signoutAvailable;
    private bool isSigningOut;
    private AuthorizationStatus systemNotificationStatus;

    public SettingsViewModel(IAuthenticationService authenticationService, IAppConfig appConfig, IPermissionManager permissionManager,
        IOpenSystemAppSettingsService openSystemAppSettingsService, INotificationRuntime notificationRuntime,
        IAppVersionProvider appVersionProvider, IBrazeUserService brazeUserService)
        : base(authenticationService)
    {
        this.permissionManager = permissionManager;
        this.openSystemAppSettingsService = openSystemAppSettingsService;
        this.brazeUserService = brazeUserService;
        TogglableSettingsOptions = NotificationSettings.Options(appConfig, notificationRuntime, option =>
        {
            if (!permissionManager.HasNotificationsPermission)
            {
                waitingForPermission = option;
                shouldAskForNavigationToSystemNotifications.OnNext(Unit.Default);
            }
        });
        TappableAccountSettingsOptions = [Link(WebLinks.MyAccount)];
        TappableSettingsOptions = [Link(WebLinks.Faqs), Link(WebLinks.ContactUs), Link(WebLinks.PrivacyPolicy), Link(WebLinks.TermsAndConditions)];
        NavigateToSystemNotificationsCommand = new BaseCommand(_ => openSystemAppSettingsService.OpenSystemAppSettings());
        SystemNotificationsDialogDismissedCommand = new BaseCommand(_ =>
        {
            if (waitingForPermission != null)
            {
                waitingForPermission.IsToggled = false;
            }
            waitingForPermission = null;
        });
        SignoutCommand = new BaseCommand(async _ => await SignOutUser());
        ShareAppCommand = new NamedCommand(Strings.AppShareTitle, _ => shouldShareApp.OnNext(WebLinks.ShareApp));
        CopyrightMessage = string.Format(Strings.CopyrightMessage, DateTime.Today.Year);
        AppVersion = string.Format(Strings.AppVersion, appVersionProvider.AppVersion);
#if DEBUG
        NavigateToSampleComponentsCommand = new NamedCommand(Strings.SampleComponentsTitle, _ => shouldNavigateToSampleComponents.OnNext(Unit.Default));
#endif
    }

    /// <summary>
    /// Emits after a successful sign-out.
    /// </summary>
    public IObservable<Unit> SignOut => signOut;

    /// <summary>
    /// The web page of the tapped help or account entry.
    /// </summary>
    public IObservable<object> SelectedAboutItem => selectedAboutItem;

    /// <summary>
    /// Emits when a notification setting was turned on while the system blocks the app's
    /// notifications; the page then offers the system settings.
    /// </summary>
    public IObservable<Unit> ShouldAskForNavigationToSystemNotifications => shouldAskForNavigationToSystemNotifications;

    public IObservable<Uri> ShouldShareApp => shouldShareApp;

    /// <summary>
    /// Emits when the sign-out failed; a cancelled one is no failure.
    /// </summary>
    public IObservable<Unit> UnableToSignOut => unableToSignOut;

    public IObservable<Unit> ShouldNavigateToSampleComponents => shouldNavigateToSampleComponents;

    public ICommand NavigateToSystemNotificationsCommand { get; }

    /// <summary>
    /// The user would rather not open the system settings: the setting that asked goes back off.
    /// </summary>
    public ICommand SystemNotificationsDialogDismissedCommand { get; }

    public bool SignoutAvailable
    {
        get => signoutAvailable;
        private set => SetProperty(ref signoutAvailable, value);
    }

    public IEnumerable<TappableSettingsOptionViewModel> TappableAccountSettingsOptions { get; }

    public IEnumerable<TappableSettingsOptionViewModel> TappableSettingsOptions { get; }

    public IEnumerable<TogglableSettingsOptionViewModel> TogglableSettingsOptions { get; }

    public AuthorizationStatus SystemNotificationStatus
    {
        get => systemNotificationStatus;
        private set => SetProperty(ref systemNotificationStatus, value);
    }

    public ICommand SignoutCommand { get; }

    public bool IsSigningOut
    {
        get => isSigningOut;
        private set => SetProperty(ref isSigningOut, value);
    }

    public NamedCommand ShareAppCommand { get; }

    public string CopyrightMessage { get; }

    public string AppVersion { get; }

    /// <summary>
    /// Only in debug builds; null hides the button.
    /// </summary>
    public NamedCommand NavigateToSampleComponentsCommand { get; }

    protected override void OnActivated(CompositeDisposable disposables)
    {
        base.OnActivated(disposables);
        SignoutAvailable = AuthenticationService.GetAuthenticationResult() != null;
        disposables.Add(permissionManager.NotificationPermissionChanged.Subscribe(status => SystemNotificationStatus = status));
        permissionManager.CheckSystemNotificationPermission();
        foreach (var option in TogglableSettingsOptions)
        {
            option.Refresh();
        }
    }

    protected override void OnSignedIn() => SignoutAvailable = true;

    private async Task SignOutUser()
    {
        IsSigningOut = true;
        var result = await AuthenticationService.Signout();
        IsSigningOut = false;
        if (string.IsNullOrEmpty(result.Error))
        {
            brazeUserService.SignCurrentUserOut();
            SignoutAvailable = false;
            signOut.OnNext(Unit.Default);
        }
        else if (result.Error != AuthErrorMessages.Canceled)
        {
            unableToSignOut.OnNext(Unit.Default);
        }
    }

    private TappableSettingsOptionViewModel Link(Models.WebAboutItem item)
        => new(item.Title, item.Url, new BaseCommand(_ => selectedAboutItem.OnNext(item)));
}
