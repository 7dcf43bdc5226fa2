/*
 * Declares a travel product view form whose TravelProductViewModel is stored through MAUI's
 * bindable property system so that it can be data-bound.
 */
#pragma warning disable
namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

public partial class TravelViewProductForm : global::ZenvaRen.Mobile.UIComponents.FormElements.MyProducts.BaseViewProductForm
{

	/// <summary>
	/// Registered with OneWay default binding mode and the type's default value, so reads return
	/// that default until a value is bound or set.
	/// </summary>
	public static readonly global::Microsoft.Maui.Controls.BindableProperty TravelProductViewModelProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("TravelProductViewModel", typeof(global::ZenvaRen.Core.ViewModels.MyProducts.TravelProductViewModel), typeof(global::ZenvaRen.Mobile.UIComponents.FormElements.MyProducts.TravelViewProductForm), default(global::ZenvaRen.Core.ViewModels.MyProducts.TravelProductViewModel), global::Microsoft.Maui.Controls.BindingMode.OneWay);

	public TravelViewProductForm() => InitializeComponent();

	/// <summary>
	/// Reads cast the stored object back to the view model type, and writes go through SetValue so
	/// bindings see the change.
	/// </summary>
	public global::ZenvaRen.Core.ViewModels.MyProducts.TravelProductViewModel TravelProductViewModel
	{
		get => (global::ZenvaRen.Core.ViewModels.MyProducts.TravelProductViewModel)GetValue(TravelProductViewModelProperty);
		set => SetValue(TravelProductViewModelProperty, value);
	}
}
#pragma warning restore
