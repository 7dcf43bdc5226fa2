/*
 * Exposes a vehicle product's view models and two commands as bindable properties, so a parent
 * page can bind them and the controls built from the form's markup can read them.
 */
using System.Windows.Input;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.MyProducts;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts
{
    public partial class VehicleViewProductForm : BaseViewProductForm
    {
        public VehicleViewProductForm()
        {
            // Builds the controls from the form's markup before any bound values reach them.
            InitializeComponent();
        }

        public VehicleProductBaseViewModel VehicleProductBaseViewModel
        {
            // Reads and writes go through the bindable property store, so values set by data
            // binding are what these accessors return.
            get => (VehicleProductBaseViewModel)GetValue(VehicleProductBaseViewModelProperty);
            set => SetValue(VehicleProductBaseViewModelProperty, value);
        }

        public VehicleViewModel VehicleViewModel
        {
            get => (VehicleViewModel)GetValue(VehicleViewModelProperty);
            set => SetValue(VehicleViewModelProperty, value);
        }

        public ICommand ViewVehicleHistoryCommand
        {
            // Both commands are stored the same way, so a parent can bind its own handlers.
            get => (ICommand)GetValue(ViewVehicleHistoryCommandProperty);
            set => SetValue(ViewVehicleHistoryCommandProperty, value);
        }
        
        public ICommand ViewRunningCostsCommand
        {
            get => (ICommand)GetValue(ViewRunningCostsCommandProperty);
            set => SetValue(ViewRunningCostsCommandProperty, value);
        }
    }
}
