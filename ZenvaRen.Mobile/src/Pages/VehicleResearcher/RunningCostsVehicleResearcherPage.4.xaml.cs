using ZenvaRen.Core.ViewModels.VehicleResearcher;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.Services;
using ZenvaRen.Mobile.Controls;
using ZenvaRen.Mobile.Renderers;
using System.Reactive.Linq;
using Microsoft.Maui.Controls;
using ZenvaRen.Core.ViewModels.RunningCosts;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher;

public partial class RunningCostsVehicleResearcherPage : ScrollingPage
{
	
}
