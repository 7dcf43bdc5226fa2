using ZenvaRen.Core.ViewModels.ErrorPages;
using ZenvaRen.Mobile.Pages.ErrorPages;

namespace ZenvaRen.Mobile.Pages;

/// <summary>
/// The error page the page factories show over a polling page whose request failed.
/// </summary>
internal static class PollingErrorPages
{
    /// <summary>
    /// Closing the error also closes the polling page under it, back to the page that asked;
    /// "try again" then runs retry, which sends the request again.
    /// </summary>
    public static Page Create<TRequest>(ErrorPageRequest<TRequest> request, Action retry)
    {
        var tryAgain = false;
        return new GenericModalErrorPage(new BaseErrorPageViewModel(() => tryAgain = true), async () =>
        {
            var navigation = request.ParentPage.Navigation;
            if (navigation.ModalStack.LastOrDefault() is NavigationPage { RootPage: PollingPage })
            {
                await navigation.PopModalAsync();
            }

            if (tryAgain)
            {
                retry?.Invoke();
            }
        });
    }
}
