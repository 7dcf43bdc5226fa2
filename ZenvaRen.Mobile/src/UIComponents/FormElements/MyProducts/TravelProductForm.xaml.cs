/*
 * Form control for travel products that inherits BaseProductForm, builds its layout from XAML, and
 * exposes a bindable TravelProductViewModel property.
 */
using System.Runtime.CompilerServices;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Converters;

namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

public partial class TravelProductForm : BaseProductForm
{
	/// <summary>
	/// Bindings default to two-way, so values set by the form flow back to the bound source; the
	/// default is null and no change callback runs.
	/// </summary>
	public static readonly BindableProperty TravelProductViewModelProperty =
		BindableProperty.Create(nameof(TravelProductViewModel),
			typeof(TravelProductViewModel), typeof(TravelProductForm), default(TravelProductViewModel), BindingMode.TwoWay, propertyChanged: null);
	
	public TravelProductViewModel TravelProductViewModel
	{
		get => (TravelProductViewModel)GetValue(TravelProductViewModelProperty);
		set => SetValue(TravelProductViewModelProperty, value);
	}

	public TravelProductForm()
	{
		// Loads the XAML-defined layout.
		InitializeComponent();
	}
}
