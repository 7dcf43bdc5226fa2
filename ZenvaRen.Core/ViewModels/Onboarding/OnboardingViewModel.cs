using System.Collections;
using System.Reactive.Subjects;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.Settings;

namespace ZenvaRen.Core.ViewModels.Onboarding;

/// <summary>
/// The first-run carousel: what the app does, the notification settings and the way on to adding
/// products. Onboarding is complete once adding products has finished.
/// </summary>
public class OnboardingViewModel : BaseViewModel
{
    private readonly Subject<Action<bool>> shouldShowAddProductsPage = new();
    private readonly IList<BaseViewModel> items;
    private int position;

    public OnboardingViewModel(IOnboardingService onboardingService, IAppConfig appConfig, IPermissionManager permissionManager,
        INotificationRuntime notificationRuntime)
    {
        items =
        [
            new AssetOnboardingItemViewModel(Strings.OnboardingReminders, "onboarding_reminders.png"),
            new AssetOnboardingItemViewModel(Strings.OnboardingQuotes, "onboarding_quotes.png"),
            new NotificationOnboardingItemViewModel(Strings.OnboardingNotifications,
                NotificationSettings.Options(appConfig, notificationRuntime, _ => permissionManager.RequestNotificationsPermission())),
            new LetsGetStartedOnboardingItemViewModel(Strings.OnboardingGetStarted, new NamedCommand(Strings.AddReminders,
                _ => shouldShowAddProductsPage.OnNext(didAddProducts =>
                    onboardingService.CompleteOnboarding(new OnboardingOptions { DidAddProducts = didAddProducts }))))
        ];
        BackCommand = new NamedCommand(Strings.Back, _ => Position--, _ => !FirstPositionReached);
        NextCommand = new NamedCommand(Strings.Next, _ => Position++, _ => !LastPositionReached);
    }

    /// <summary>
    /// Emits when the user goes on to add products, with what to call once that has finished
    /// (true when products were added).
    /// </summary>
    public IObservable<Action<bool>> ShouldShowAddProductsPage => shouldShowAddProductsPage;

    public IEnumerable Items => items;

    public int Position
    {
        get => position;
        set
        {
            if (SetProperty(ref position, Math.Clamp(value, 0, items.Count - 1)))
            {
                OnPropertyChanged(nameof(FirstPositionReached));
                OnPropertyChanged(nameof(LastPositionReached));
                BackCommand.RaiseCanExecuteChanged();
                NextCommand.RaiseCanExecuteChanged();
            }
        }
    }

    public bool FirstPositionReached => Position == 0;

    public bool LastPositionReached => Position == items.Count - 1;

    public NamedCommand BackCommand { get; }

    public NamedCommand NextCommand { get; }
}

/// <summary>
/// A slide with a picture and a title.
/// </summary>
public class AssetOnboardingItemViewModel(string title, string assetUrl) : BaseViewModel
{
    public string Title { get; } = title;

    public string AssetUrl { get; } = assetUrl;

    /// <summary>
    /// True when the asset is an animation, which the view plays itself.
    /// </summary>
    public bool IsAnimated { get; } = assetUrl.EndsWith(".json", StringComparison.OrdinalIgnoreCase);
}

/// <summary>
/// The slide where the user chooses which notifications to get.
/// </summary>
public class NotificationOnboardingItemViewModel(string title, IEnumerable<TogglableSettingsOptionViewModel> togglableSettingsOptions)
    : BaseViewModel
{
    public string Title { get; } = title;

    public IEnumerable<TogglableSettingsOptionViewModel> TogglableSettingsOptions { get; } = togglableSettingsOptions;
}

/// <summary>
/// The last slide, whose button ends the carousel.
/// </summary>
public class LetsGetStartedOnboardingItemViewModel(string title, NamedCommand finishedCommand) : BaseViewModel
{
    public string Title { get; } = title;

    public NamedCommand FinishedCommand { get; } = finishedCommand;
}
