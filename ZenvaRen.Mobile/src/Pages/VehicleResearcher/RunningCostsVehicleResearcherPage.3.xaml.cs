/*
 * Binds the running-costs page's named controls to view-model property paths in code instead of in
 * markup. Each path is resolved against the page's BindingContext, so the bindings take effect
 * whenever that context is set or replaced. The error view and the costs view both read
 * RunningCosts through opposite null converters, so exactly one of them is visible.
 */
using CommunityToolkit.Maui.Converters;
using ZenvaRen.Core.ViewModels.VehicleResearcher;
using Microsoft.Maui.Controls;
using Page = Microsoft.Maui.Controls.Page;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher
{
    [XamlFilePath("Pages\\VehicleResearcher\\RunningCostsVehicleResearcherPage.xaml")]
    public partial class RunningCostsVehicleResearcherPage : ScrollingPage
    {
        public RunningCostsVehicleResearcherPage()
        {
            // This call has to run first because it creates the named controls used below, and
            // they are null until it does.
            InitializeComponent();
            this.RegLabel.SetBinding(Label.TextProperty, "VehicleViewModel.Registration");
            this.CloseButton.SetBinding(Button.CommandProperty, "CloseCommand");
            this.TabBar.SetBinding(TabBarView.CurrentSelectionProperty, "SwitchToRunningCostsCommand");
            this.TabBar.SetBinding(TabBarView.CommandsProperty, "TabBarCommands");
            // This view is shown while RunningCosts is null, and the costs view below uses the
            // inverse converter.
            this.ErrorView.SetBinding(VisualElement.IsVisibleProperty, new Binding("VehicleViewModel.RunningCosts", converter: new IsNullConverter()));
            this.ErrorRegLabel.SetBinding(Label.TextProperty, "VehicleViewModel.Registration");
            this.RetryButton.SetBinding(Button.CommandProperty, "RetryCommand");
            // The button label comes from the command's Name, so the command supplies its own
            // text.
            this.RetryButton.SetBinding(Button.TextProperty, "RetryCommand.Name");
            this.RunningCostsView.SetBinding(VisualElement.IsVisibleProperty, new Binding("VehicleViewModel.RunningCosts", converter: new IsNotNullConverter()));
            // Picker.SelectedItem binds two-way by default, so choosing a mileage writes back to
            // CurrentlySelectedAnnualMileage.
            this.MileagePicker.SetBinding(Picker.SelectedItemProperty, "CurrentlySelectedAnnualMileage");
            this.FuelPicker.SetBinding(Picker.SelectedItemProperty, "VehicleViewModel.RunningCosts.RunningCostsCalculationType");
            this.TotalCost.SetBinding(Label.TextProperty, "VehicleViewModel.RunningCosts.TotalRunningCosts");
            this.FuelCost.SetBinding(Label.TextProperty, "VehicleViewModel.RunningCosts.Fuel.Cost");
            this.FuelLabel.SetBinding(VisualElement.IsVisibleProperty, "VehicleViewModel.RunningCosts.Fuel.IsSelected");
            // Switch.IsToggled is also two-way by default, so toggling the switch updates
            // IsElectricVehicle.
            this.ElecticSwitch.SetBinding(Switch.IsToggledProperty, "VehicleViewModel.RunningCosts.IsElectricVehicle");
            this.GetFullQuoteButton.SetBinding(Button.CommandProperty, "GetFullQuoteCommand");
            this.GetQuickQuoteButton.SetBinding(Button.CommandProperty, "GetQuickQuoteCommand");
            this.SearchMotButton.SetBinding(Button.CommandProperty, "SearchMotsCommand");
        }
    }
}
