/*
 * Builds a template that shows a vehicle product in a VehicleViewProductForm, binding the item
 * itself plus vehicle data and commands taken from the page's own view model.
 */
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Pages.MyProducts;
using ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

namespace ZenvaRen.Mobile.Pages.MyProducts;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ViewProductPage : ScrollingPage
{
	private DataTemplate CreateVehicleViewProductTemplate()
	{
		// The factory runs once per item the template renders, so each item gets its own form and
		// bindings.
		return new DataTemplate(() =>
		{
			var form = new VehicleViewProductForm();
			// Setting source to the page resolves the path against the page's view model rather
			// than the item, which has no such command.
			form.SetBinding(BaseViewProductForm.EditFieldCommandProperty, new Binding("BindingContext.EditFieldCommand", source: this));
			// "." binds the rendered item itself as the form's product view model.
			form.SetBinding(VehicleViewProductForm.VehicleProductBaseViewModelProperty, new Binding("."));
			form.SetBinding(VehicleViewProductForm.VehicleViewModelProperty, new Binding("BindingContext.VehicleViewModel", source: this));
			form.SetBinding(VehicleViewProductForm.ViewRunningCostsCommandProperty, new Binding("BindingContext.ViewRunningCostsCommand", source: this));
			form.SetBinding(VehicleViewProductForm.ViewVehicleHistoryCommandProperty, new Binding("BindingContext.ViewVehicleHistoryCommand", source: this));
			return form;
		});
	}
}
