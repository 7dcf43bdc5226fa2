using System.Windows.Input;

namespace ZenvaRen.Core.ViewModels.Dashboard;

public static class CommandExtensions
{
    /// <summary>
    /// The command, reporting each execution to its subscribers.
    /// </summary>
    public static ReactiveCommand ToReactiveCommand(this ICommand command) => new(command);
}
