/*
 * Adds a bindable PetProductViewModel property to the product form, defaulting to null and flowing
 * one way from binding source to form.
 */
using ZenvaRen.Core.ViewModels.MyProducts;

namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

public partial class PetProductForm : BaseProductForm
{
    public static readonly BindableProperty PetProductViewModelProperty = BindableProperty.Create(nameof(PetProductViewModel), typeof(PetProductViewModel), typeof(PetProductForm), null, BindingMode.OneWay);

    public PetProductViewModel? PetProductViewModel
    {
        // Returns null until a value is set or bound.
        get => (PetProductViewModel?)GetValue(PetProductViewModelProperty);
        set => SetValue(PetProductViewModelProperty, value);
    }
}
