/*
 * Gives the running costs page a binding to whether the vehicle's finance cost is selected.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RunningCostsVehicleResearcherPage : ScrollingPage
{
    /// <summary>
    /// The path resolves against the binding context of the element the binding is set on.
    /// </summary>
    private static Binding CreateFinanceSelectedBinding() =>
        new Binding("VehicleViewModel.RunningCosts.Finance.IsSelected");
}
