/*
 * Pet product form view that exposes a pet product view model as a bindable property, so XAML
 * bindings can set it.
 */
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Converters;

namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

public partial class PetViewProductForm : BaseViewProductForm
{
	public static readonly BindableProperty PetProductViewModelProperty = BindableProperty.Create(
		nameof(PetProductViewModel),
		typeof(PetProductViewModel),
		typeof(PetViewProductForm));

    public PetViewProductForm()
	{
		InitializeComponent();
	}
    
    /// <summary>
    /// Reads and writes go through the bindable property, so bindings and code share one value.
    /// </summary>
    public new PetProductViewModel? PetProductViewModel
    {
        get => (PetProductViewModel?)this.GetValue(PetProductViewModelProperty);
        set => this.SetValue(PetProductViewModelProperty, value);
    }
}
