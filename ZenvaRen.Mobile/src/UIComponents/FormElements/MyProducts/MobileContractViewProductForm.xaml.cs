/*
 * Code-behind for a compiled XAML product form that adds a bindable MobileContractProductViewModel
 * to BaseViewProductForm.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using ZenvaRen.Core;
using ZenvaRen.Mobile.Automation;
using ZenvaRen.Core.ViewModels.MyProducts;

namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MobileContractViewProductForm : BaseViewProductForm
{
    /// <summary>
    /// No default is given, so the property starts as null and binds one-way.
    /// </summary>
    public static readonly BindableProperty MobileContractProductViewModelProperty = BindableProperty.Create(
        nameof(MobileContractProductViewModel),
        typeof(MobileContractProductViewModel),
        typeof(MobileContractViewProductForm)
    );

    public MobileContractProductViewModel MobileContractProductViewModel
    {
        // Reads the bindable store, so values set through bindings show here too.
        get { return (MobileContractProductViewModel)GetValue(MobileContractProductViewModelProperty); }
        set { SetValue(MobileContractProductViewModelProperty, value); }
    }
    public MobileContractViewProductForm()
	{
		// Loads the controls declared in the paired XAML.
		InitializeComponent();
	}
}
