using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Models;

namespace ZenvaRen.Core.ViewModels;

/// <summary>
/// Signs the user in through the authentication service, for the sign-in prompt and for pages that
/// need a signed-in user.
/// </summary>
public class BaseAuthenticationPageViewModel : NavigationalBaseViewModel
{
    private readonly Subject<Unit> showLandingPage = new();
    private readonly Subject<Unit> shouldHandleLogin = new();
    private readonly Subject<bool> displayLoadingPage = new();
    private readonly Subject<Unit> shouldClose = new();
    private readonly Subject<WebAboutItem> shouldShowError = new();

    public BaseAuthenticationPageViewModel(IAuthenticationService authenticationService)
    {
        AuthenticationService = authenticationService;
        LoginCommand = new NamedCommand(Strings.SignIn, async _ => await SignIn());
        // Accounts are created on the sign-in server's own pages.
        CreateAccountCommand = new NamedCommand(Strings.CreateAccount, async _ => await SignIn());
        CloseCommand = new BaseCommand(_ => shouldClose.OnNext(Unit.Default));
    }

    /// <summary>
    /// Emits when the page is shown and nobody is signed in, even after a token refresh.
    /// </summary>
    public IObservable<Unit> ShowLandingPage => showLandingPage;

    /// <summary>
    /// Emits after a successful sign-in.
    /// </summary>
    public IObservable<Unit> ShouldHandleLogin => shouldHandleLogin;

    /// <summary>
    /// True while the sign-in runs; false when it failed or was cancelled (after a success the
    /// page closes the loading page itself).
    /// </summary>
    public IObservable<bool> DisplayLoadingPage => displayLoadingPage;

    public IObservable<Unit> ShouldClose => shouldClose;

    /// <summary>
    /// Emits the help page to offer when the sign-in failed; a cancelled sign-in is no error.
    /// </summary>
    public IObservable<WebAboutItem> ShouldShowError => shouldShowError;

    public NamedCommand LoginCommand { get; }

    public NamedCommand CreateAccountCommand { get; }

    public ICommand CloseCommand { get; }

    protected IAuthenticationService AuthenticationService { get; }

    protected override void OnActivated(CompositeDisposable disposables)
    {
        base.OnActivated(disposables);
        _ = CheckSignedIn();
    }

    /// <summary>
    /// Runs after a successful sign-in, before ShouldHandleLogin emits.
    /// </summary>
    protected virtual void OnSignedIn()
    {
    }

    private async Task CheckSignedIn()
    {
        var result = await AuthenticationService.RefreshIfNecessary();
        if (result == null || !string.IsNullOrEmpty(result.Error))
        {
            showLandingPage.OnNext(Unit.Default);
        }
    }

    private async Task SignIn()
    {
        displayLoadingPage.OnNext(true);
        var result = await AuthenticationService.Authenticate();
        if (result != null && string.IsNullOrEmpty(result.Error))
        {
            OnSignedIn();
            shouldHandleLogin.OnNext(Unit.Default);
            return;
        }
        displayLoadingPage.OnNext(false);
        if (result?.Error != AuthErrorMessages.Canceled)
        {
            shouldShowError.OnNext(WebLinks.ContactUs);
        }
    }
}
