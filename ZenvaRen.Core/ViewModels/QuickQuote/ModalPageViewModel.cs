using System.Reactive;
using System.Reactive.Subjects;
using System.Windows.Input;

namespace ZenvaRen.Core.ViewModels.QuickQuote;

/// <summary>
/// A page shown modally: back goes one page back, close leaves the whole modal.
/// </summary>
public abstract class ModalPageViewModel : NavigationalBaseViewModel
{
    private readonly Subject<Unit> shouldClose = new();

    protected ModalPageViewModel()
    {
        CloseCommand = new BaseCommand(_ => Close());
    }

    public ICommand CloseCommand { get; }

    public IObservable<Unit> ShouldClose => shouldClose;

    protected virtual void Close() => shouldClose.OnNext(Unit.Default);
}
