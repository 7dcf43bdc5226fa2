
/*
 * A MAUI form, built on BaseProductForm, that loads its XAML layout when constructed and exposes a
 * vehicle product view model as a two-way bindable property.
 */
namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

public partial class VehicleProductForm : BaseProductForm
{
	/// <summary>
	/// Registered under the CLR property's name with a null default; TwoWay lets edits made inside
	/// the form flow back to the bound source.
	/// </summary>
	public static readonly BindableProperty VehicleProductBaseViewModelProperty =
        BindableProperty.Create($"{nameof(VehicleProductBaseViewModel)}", typeof(global::ZenvaRen.Core.ViewModels.MyProducts.VehicleProductBaseViewModel), typeof(Mobile.UIComponents.FormElements.MyProducts.VehicleProductForm), null, BindingMode.TwoWay);
    public global::ZenvaRen.Core.ViewModels.MyProducts.VehicleProductBaseViewModel VehicleProductBaseViewModel
    {
        // Reads from the bindable store, so values set by bindings are seen here.
        get => (global::ZenvaRen.Core.ViewModels.MyProducts.VehicleProductBaseViewModel)GetValue(VehicleProductBaseViewModelProperty);
        set => SetValue(VehicleProductBaseViewModelProperty, value);
    }

	public VehicleProductForm()
	{
		InitializeComponent();
	}
}
