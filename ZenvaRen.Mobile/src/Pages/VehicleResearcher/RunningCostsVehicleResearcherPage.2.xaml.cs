/*
 * A scrolling page shows running costs and is registered under two navigation routes: one returns
 * to VehicleResearcherPage, the other to VehicleUpgradePage, and both use the running-costs
 * navigation context.
 */
#nullable disable

using ZenvaRen.Core;
using ZenvaRen.Core.Constants;
using ZenvaRen.Core.Helpers;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Journeys;
using ZenvaRen.Core.ViewModels.VehicleResearcher;
using ZenvaRen.Mobile.Pages.Journeys;
using ZenvaRen.Mobile.Services;
using ZenvaRen.Mobile.ViewLocation;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher;

[NavigationRef(route: "fuelmotcosts", previousRoute: "vehiclepricequote", previousPage: typeof(VehicleResearcherPage), NavigationContext = NavigationContexts.RunningCosts)]
[NavigationRef(route: "vehleupgrade/ruuningcost/fuelmotcosts", previousRoute: "vehleupgrade/pricequote", previousPage: typeof(VehicleUpgradePage), NavigationContext = NavigationContexts.RunningCosts)]
public partial class RunningCostsVehicleResearcherPage : ScrollingPage
{
    public RunningCostsVehicleResearcherPage()
    {
        // Builds the controls declared in this page's XAML partial, so it must run before any code
        // touches them.
        InitializeComponent();
        // Set after the XAML load, so this localized string replaces any title given in markup.
        Title = Strings.PageTitleRunningCosts;
    }
}
