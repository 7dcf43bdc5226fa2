using System.Reactive;
using System.Reactive.Subjects;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Core.ViewModels.Polling;

/// <summary>
/// A question shown while an operation runs. Either command answers it; a null command hides its
/// button.
/// </summary>
public abstract class PollingQuestionBaseViewModel : BaseViewModel
{
    private readonly Subject<Unit> answered = new();
    private string title;
    private string text;

    public string Title
    {
        get => title;
        protected set => SetProperty(ref title, value);
    }

    public string Text
    {
        get => text;
        protected set => SetProperty(ref text, value);
    }

    public string Disclaimer { get; protected init; }

    public NamedCommand PrimaryCommand { get; protected init; }

    public NamedCommand SecondaryCommand { get; protected init; }

    /// <summary>
    /// Emits once the user has answered.
    /// </summary>
    public IObservable<Unit> Answered => answered;

    /// <summary>
    /// A button that runs the action and then counts as the answer.
    /// </summary>
    protected NamedCommand Answer(string name, Action action) => new(name, _ =>
    {
        action();
        MarkAnswered();
    });

    protected void MarkAnswered() => answered.OnNext(Unit.Default);
}

/// <summary>
/// Offers an MOT reminder for the vehicle being quoted.
/// </summary>
public class MotQuestionViewModel : PollingQuestionBaseViewModel
{
    public MotQuestionViewModel(string registration, IAppConfig appConfig, INotificationRuntime notificationRuntime)
    {
        Title = Strings.MotQuestionTitle;
        Text = string.Format(Strings.MotQuestionText, registration);
        PrimaryCommand = Answer(Strings.YesPlease, () =>
        {
            appConfig.MotNotificationsAllowed = true;
            appConfig.AllNotificationsAllowed = true;
            notificationRuntime.UpdateAll();
        });
        SecondaryCommand = Answer(Strings.NoThanks, () => { });
    }
}

/// <summary>
/// Asks whether the insurance renews by itself, offering a reminder before it does.
/// </summary>
public abstract class AutoRenewalQuestionViewModel : PollingQuestionBaseViewModel
{
    protected AutoRenewalQuestionViewModel(IAppConfig appConfig, INotificationRuntime notificationRuntime)
    {
        Title = Strings.AutoRenewalQuestionTitle;
        Text = Strings.AutoRenewalQuestionText;
        PrimaryCommand = Answer(Strings.Yes, () =>
        {
            appConfig.HasAnsweredAutoRenewalQuestion = true;
            appConfig.RemindersNotificationsAllowed = true;
            appConfig.AllNotificationsAllowed = true;
            notificationRuntime.UpdateAll();
            OnRemindersTurnedOn();
        });
        SecondaryCommand = Answer(Strings.No, () => appConfig.HasAnsweredAutoRenewalQuestion = true);
    }

    protected virtual void OnRemindersTurnedOn()
    {
    }
}

/// <summary>
/// For users who already get reminders.
/// </summary>
public class AutoRenewalQuestionV2ViewModel(IAppConfig appConfig, INotificationRuntime notificationRuntime)
    : AutoRenewalQuestionViewModel(appConfig, notificationRuntime);

/// <summary>
/// For users who do not get reminders yet: after a yes it shows what the reminders will do.
/// </summary>
public class AutoRenewalQuestionV3ViewModel(IAppConfig appConfig, INotificationRuntime notificationRuntime)
    : AutoRenewalQuestionViewModel(appConfig, notificationRuntime)
{
    private bool showTickBoxes;

    public bool ShowTickBoxes
    {
        get => showTickBoxes;
        private set => SetProperty(ref showTickBoxes, value);
    }

    protected override void OnRemindersTurnedOn() => ShowTickBoxes = true;
}
