/*
 * Registers four bindable properties for the vehicle view form: two view models and two commands.
 * Each one takes its member name through nameof, has no default value and uses the default binding
 * mode. So every one reads null until a binding or setter supplies it.
 */
using System.Windows.Input;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.MyProducts;

namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts
{
    public partial class VehicleViewProductForm
    {
        public static readonly BindableProperty VehicleProductBaseViewModelProperty =
            BindableProperty.Create(nameof(VehicleProductBaseViewModel), typeof(VehicleProductBaseViewModel), typeof(VehicleViewProductForm));

        public static readonly BindableProperty VehicleViewModelProperty =
            BindableProperty.Create(nameof(VehicleViewModel), typeof(VehicleViewModel), typeof(VehicleViewProductForm));

        /// <summary>
        /// The property is typed as plain ICommand, so any command type can be bound to it.
        /// </summary>
        public static readonly BindableProperty ViewVehicleHistoryCommandProperty =
            BindableProperty.Create(nameof(ViewVehicleHistoryCommand), typeof(ICommand), typeof(VehicleViewProductForm));

        public static readonly BindableProperty ViewRunningCostsCommandProperty =
            BindableProperty.Create(nameof(ViewRunningCostsCommand), typeof(ICommand), typeof(VehicleViewProductForm));
    }
}
