/*
 * Builds a data template that turns each saved vehicle into a tertiary button showing its
 * registration and, on tap, passing that vehicle to the form's select command.
 */
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.Automation;
using ZenvaRen.Mobile.UIComponents.Buttons;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

public partial class BreakdownCoverProductForm : BaseProductForm
{
	private DataTemplate CreateSavedVehicleItemTemplate()
	{
		return new DataTemplate(() =>
		{
			var savedVehicleButton = new TertiaryButton
			{
				AutomationId = AutomationIdentifiers.Generic.SavedItemLabel
			};

			// The source is the form, because each button's own binding context is the vehicle
			// item.
			savedVehicleButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.SelectSavedVehicle", source: this));
			// "." passes the whole item.
			savedVehicleButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
			savedVehicleButton.SetBinding(Button.TextProperty, new Binding(nameof(VehicleViewModel.Registration)));
			savedVehicleButton.SetValue(TertiaryButton.VariantProperty, TertiaryButtonVariants.Primary);

			return savedVehicleButton;
		});
	}
}
