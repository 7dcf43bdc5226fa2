using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Core.Errors;
using ZenvaRen.Core.Factories;
using ZenvaRen.Mobile.Pages.QuickQuote.CarQuickQuote;

namespace ZenvaRen.Mobile.Pages.CarQuickQuote.Factories;

/// <summary>
/// A failed car quick quote: "try again" asks again for the same registration, unless the
/// registration itself was refused.
/// </summary>
public class CarQQErrorPageFactory : IFactory<Page, ErrorPageRequest<QuickQuoteApiRequest>>
{
    public Page Create(ErrorPageRequest<QuickQuoteApiRequest> request) => PollingErrorPages.Create(request, () =>
    {
        if (request.Exception is not VehicleRegistrationException<QuickQuoteApiRequest>)
        {
            (request.ParentPage as CarQQRequestPage)?.GetQuote(request.Request.Registration);
        }
    });
}
