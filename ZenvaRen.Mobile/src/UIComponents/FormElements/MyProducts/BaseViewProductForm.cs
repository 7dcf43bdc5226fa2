/*
 * Exposes a bindable ICommand so a bound source can supply the action this view runs when a field
 * is to be edited.
 */
using ZenvaRen.Mobile.Views;
using System.Windows.Input;

namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

public class BaseViewProductForm : BaseContentView
{
    /// <summary>
    /// Defaults to null, so EditFieldCommand stays null until a source binds or sets it; code
    /// invoking it must handle null.
    /// </summary>
    public static readonly BindableProperty EditFieldCommandProperty =
        BindableProperty.Create(nameof(EditFieldCommand), typeof(ICommand), typeof(BaseViewProductForm), null, BindingMode.OneWay);

    public BaseViewProductForm()
    {
    }

    public ICommand EditFieldCommand
    {
        get => (ICommand)GetValue(EditFieldCommandProperty);
        set => SetValue(EditFieldCommandProperty, value);
    }
}
