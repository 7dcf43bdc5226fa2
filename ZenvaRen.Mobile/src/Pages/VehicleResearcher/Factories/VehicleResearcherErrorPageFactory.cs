using ZenvaRen.Core.Factories;
using ZenvaRen.Core.ViewModels.VehicleResearcher;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher.Factories;

/// <summary>
/// A failed vehicle lookup (the request is its registration): "try again" searches again from the
/// search page and calculates again on the running costs page; elsewhere it only closes.
/// </summary>
public class VehicleResearcherErrorPageFactory : IFactory<Page, ErrorPageRequest<string>>
{
    public Page Create(ErrorPageRequest<string> request) => PollingErrorPages.Create(request, () =>
    {
        switch (request.ParentPage.BindingContext)
        {
            case VehicleResearcherSearchPageViewModel search:
                search.SearchCommand.Execute(request.Request);
                break;
            case RunningCostsVehicleResearcherViewModel runningCosts:
                runningCosts.RetryCommand.Execute(null);
                break;
        }
    });
}
