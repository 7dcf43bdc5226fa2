using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Core.Models;

namespace ZenvaRen.Core.ViewModels.ErrorPages;

/// <summary>
/// An error page with "try again", which goes back (running tryAgain first), and "contact", which
/// opens the given web page.
/// </summary>
public class BaseErrorPageViewModel : NavigationalBaseViewModel
{
    private readonly Action tryAgain;
    private readonly Subject<WebAboutItem> shouldContinueToWebsite = new();

    public BaseErrorPageViewModel(Action tryAgain = null, WebAboutItem webAboutItem = null)
    {
        this.tryAgain = tryAgain;
        ContinueToWebsiteCommand = new BaseCommand(_ =>
        {
            if (webAboutItem != null)
            {
                shouldContinueToWebsite.OnNext(webAboutItem);
            }
        });
    }

    public IObservable<WebAboutItem> ShouldContinueToWebsite => shouldContinueToWebsite;

    public ICommand ContinueToWebsiteCommand { get; }

    protected override void GoBack()
    {
        tryAgain?.Invoke();
        base.GoBack();
    }
}
