using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.ViewModels.IndicativePrice;

namespace ZenvaRen.Mobile.Pages.IndicativePrice.Factories;

/// <summary>
/// A failed indicative price: "try again" asks again with the answers given.
/// </summary>
public class IndicativePriceErrorPageFactory : IFactory<Page, ErrorPageRequest<IndicativePriceApiRequest>>
{
    public Page Create(ErrorPageRequest<IndicativePriceApiRequest> request) => PollingErrorPages.Create(request,
        () => (request.ParentPage.BindingContext as IndicativePriceRequestViewModel)?.GetQuote.Execute(null));
}
