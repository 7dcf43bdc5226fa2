using System.Reactive;
using System.Reactive.Subjects;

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
        answered.OnNext(Unit.Default);
    });
}
