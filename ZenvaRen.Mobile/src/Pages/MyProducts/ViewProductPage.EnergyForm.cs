/*
 * Builds the energy product form, taking its edit command from the page's view model and its
 * product model from the form's own binding context.
 */
using Microsoft.Maui.Controls;
using ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

namespace ZenvaRen.Mobile.Pages.MyProducts;

public partial class ViewProductPage : ScrollingPage
{
	object LoadEnergyViewProductForm()
	{
		var energyViewProductForm = new EnergyViewProductForm();
		// With the page as source, the command is found even when the form's context holds a
		// product.
		energyViewProductForm.SetBinding(BaseViewProductForm.EditFieldCommandProperty, new Binding("BindingContext.EditFieldCommand", source: this));
		energyViewProductForm.SetBinding(EnergyViewProductForm.EnergyProductViewModelProperty, new Binding("."));
		return energyViewProductForm;
	}
}
