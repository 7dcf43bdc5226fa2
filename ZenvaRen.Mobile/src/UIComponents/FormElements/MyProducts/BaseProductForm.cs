/*
 * Holds a bindable integer step number for product form views, backed by a BindableProperty so
 * bindings and styles can set it.
 */
using ZenvaRen.Mobile.Views;

namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

public class BaseProductForm : BaseContentView
{
    /// <summary>
    /// Defaults to 1, so CurrentStep reads 1 until something sets it; OneWay binding pushes values
    /// from the source into this view only.
    /// </summary>
    public static readonly BindableProperty CurrentStepProperty =
        BindableProperty.Create(nameof(CurrentStep), typeof(int), typeof(BaseProductForm), 1, BindingMode.OneWay);

    public BaseProductForm()
    {
    }

    public int CurrentStep
    {
        get => (int)GetValue(CurrentStepProperty);
        set => SetValue(CurrentStepProperty, value);
    }
}
