using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.ViewModels.QuickQuote.HomeQuickQuote;

namespace ZenvaRen.Mobile.Pages.HomeQuickQuote.Factories;

/// <summary>
/// A failed home quick quote: "try again" asks again with the same details.
/// </summary>
public class HomeQQErrorPageFactory : IFactory<Page, ErrorPageRequest<HomeQuickQuoteApiRequest>>
{
    public Page Create(ErrorPageRequest<HomeQuickQuoteApiRequest> request) => PollingErrorPages.Create(request,
        () => (request.ParentPage.BindingContext as HomeQQRequestPageViewModel)?.FetchANewQuoteCommand.Execute(null));
}
