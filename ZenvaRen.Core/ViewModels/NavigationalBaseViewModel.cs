using System.Reactive;
using System.Reactive.Subjects;
using System.Windows.Input;

namespace ZenvaRen.Core.ViewModels;

/// <summary>
/// A view model whose page has a back button: GoBackCommand makes ShouldGoBack emit and the page
/// pops itself.
/// </summary>
public class NavigationalBaseViewModel : BaseViewModel
{
    private readonly Subject<Unit> shouldGoBack = new();

    public NavigationalBaseViewModel()
    {
        GoBackCommand = new BaseCommand(_ => GoBack());
    }

    public IObservable<Unit> ShouldGoBack => shouldGoBack;

    public ICommand GoBackCommand { get; }

    protected virtual void GoBack() => shouldGoBack.OnNext(Unit.Default);
}
