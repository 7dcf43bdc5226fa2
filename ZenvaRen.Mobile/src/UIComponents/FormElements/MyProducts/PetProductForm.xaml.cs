/*
 * A product form control that exposes a bindable pet product view model, so a page can bind one in
 * for the form's XAML markup to use.
 */
using ZenvaRen.Core.ViewModels.MyProducts;

namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

public partial class PetProductForm : BaseProductForm
{
    public PetProductForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// It has no default value or change callback, so it stays null until bound or set.
    /// </summary>
    public static readonly BindableProperty PetProductViewModelProperty = BindableProperty.Create(nameof(PetProductViewModel), typeof(PetProductViewModel), typeof(PetProductForm));
    public PetProductViewModel PetProductViewModel
    {
        get => (PetProductViewModel)GetValue(PetProductViewModelProperty);
        set => SetValue(PetProductViewModelProperty, value);
    }
}
