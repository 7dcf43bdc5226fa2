using System.Reactive.Subjects;
using ZenvaRen.Core.Models;

namespace ZenvaRen.Core.ViewModels.ErrorPages;

/// <summary>
/// Shown when this version of the app may no longer be used: the only way on is the store.
/// </summary>
public class TimeToUpdateErrorPageViewModel : BaseViewModel
{
    private readonly Subject<WebAboutItem> openUrl = new();

    public TimeToUpdateErrorPageViewModel()
    {
        UpdateAppCommand = new NamedCommand(Strings.UpdateApp, _ => openUrl.OnNext(WebLinks.AppStore));
    }

    public IObservable<WebAboutItem> OpenUrl => openUrl;

    public NamedCommand UpdateAppCommand { get; }
}
