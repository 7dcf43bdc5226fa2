using System.Reactive.Linq;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.ViewModels;
using Xunit;

namespace ZenvaRen.Tests;

public class SignInViewModelTests
{
    private readonly TokenlessAuthentication authentication = new();
    private readonly List<string> seen = new();

    private BaseAuthenticationPageViewModel ViewModel()
    {
        var viewModel = new BaseAuthenticationPageViewModel(authentication);
        viewModel.ShouldHandleLogin.Subscribe(_ => seen.Add("signed in"));
        viewModel.DisplayLoadingPage.Subscribe(show => seen.Add(show ? "loading" : "loaded"));
        viewModel.ShouldShowError.Subscribe(item => seen.Add("error " + item.Url));
        return viewModel;
    }

    [Fact]
    public void SignInCallsTheServiceAndHandsOverToThePage()
    {
        authentication.Next = TokenlessAuthentication.Result("token", 30);

        ViewModel().LoginCommand.Execute();

        Assert.Equal(1, authentication.SignIns);
        Assert.Equal(["loading", "signed in"], seen);
    }

    [Fact]
    public void ACancelledSignInOnlyHidesTheLoadingPageButAFailedOneOffersHelp()
    {
        authentication.Next = new AuthenticationResult(AuthErrorMessages.Canceled, null);
        ViewModel().LoginCommand.Execute();
        Assert.Equal(["loading", "loaded"], seen);

        seen.Clear();
        authentication.Next = new AuthenticationResult(AuthErrorMessages.InternetConnectivityError, null);
        ViewModel().CreateAccountCommand.Execute();
        Assert.Equal(["loading", "loaded", "error https://comparesite.example/help/contact-us"], seen);
    }

    [Fact]
    public void AnAuthenticatedPageAsksForTheLandingPageWhenNobodyIsSignedIn()
    {
        var viewModel = ViewModel();
        var landing = 0;
        viewModel.ShowLandingPage.Subscribe(_ => landing++);

        viewModel.Activate();
        viewModel.Dispose();
        authentication.GetAuthenticationResultDelegate = () => TokenlessAuthentication.Result("token", 30);
        viewModel.Activate();

        Assert.Equal(1, landing);
    }
}
