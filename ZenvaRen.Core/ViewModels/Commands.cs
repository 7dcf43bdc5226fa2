using System.Reactive;
using System.Reactive.Subjects;
using System.Windows.Input;

namespace ZenvaRen.Core.ViewModels;

/// <summary>
/// A command with the text of the button that runs it. Compared by reference.
/// </summary>
public class NamedCommand : ICommand
{
    private readonly Action<object> execute;
    private readonly Func<object, bool> canExecute;

    public NamedCommand(string name, Action<object> execute, Func<object, bool> canExecute = null)
    {
        Name = name;
        this.execute = execute;
        this.canExecute = canExecute;
    }

    public event EventHandler CanExecuteChanged;

    public string Name { get; }

    public bool CanExecute(object parameter) => canExecute?.Invoke(parameter) ?? true;

    public void Execute(object parameter)
    {
        if (CanExecute(parameter))
        {
            execute(parameter);
        }
    }

    public void Execute() => Execute(null);

    public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
}

/// <summary>
/// A plain command. Kept apart from NamedCommand: bindable properties take one or the other.
/// </summary>
public class BaseCommand : ICommand
{
    private readonly Action<object> execute;

    public BaseCommand(Action<object> execute)
    {
        this.execute = execute;
    }

    public event EventHandler CanExecuteChanged { add { } remove { } }

    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) => execute(parameter);

    public void Execute() => Execute(null);
}

/// <summary>
/// Runs an asynchronous action and refuses to run again until it has finished, so a double tap
/// does not start it twice.
/// </summary>
public class BlockingCommand : ICommand
{
    private readonly Func<object, Task> execute;
    private bool isRunning;

    public BlockingCommand(Func<object, Task> execute)
    {
        this.execute = execute;
    }

    public event EventHandler CanExecuteChanged;

    public bool CanExecute(object parameter) => !isRunning;

    public async void Execute(object parameter)
    {
        if (isRunning)
        {
            return;
        }
        SetRunning(true);
        try
        {
            await execute(parameter);
        }
        finally
        {
            SetRunning(false);
        }
    }

    private void SetRunning(bool running)
    {
        isRunning = running;
        CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}

/// <summary>
/// A command that also reports each execution, for pages that bind a control to it and react.
/// </summary>
public class ReactiveCommand : ICommand, IObservable<Unit>
{
    private readonly ICommand inner;
    private readonly Subject<Unit> executed = new();

    public ReactiveCommand(ICommand inner)
    {
        this.inner = inner;
    }

    public event EventHandler CanExecuteChanged
    {
        add => inner.CanExecuteChanged += value;
        remove => inner.CanExecuteChanged -= value;
    }

    public bool CanExecute(object parameter) => inner.CanExecute(parameter);

    /// <summary>
    /// Runs the inner command, then emits.
    /// </summary>
    public void Execute(object parameter)
    {
        if (!inner.CanExecute(parameter))
        {
            return;
        }
        inner.Execute(parameter);
        executed.OnNext(Unit.Default);
    }

    public IDisposable Subscribe(IObserver<Unit> observer) => executed.Subscribe(observer);
}
