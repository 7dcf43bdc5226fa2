/*
 * A card view with two bindable properties, a product variant and a title, that XAML bindings and
 * styles can set. The wrappers below read and write the property store through GetValue and
 * SetValue, and InitializeComponent builds the view from its compiled XAML.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.UIComponents.Icons;

namespace ZenvaRen.Mobile.UIComponents.Cards;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ProductSelection : ContentView
{
    /// <summary>
    /// ProductVariant reads Car until a value is set or bound.
    /// </summary>
    public static readonly BindableProperty ProductVariantProperty = BindableProperty.CreateAttached(
        nameof(ProductVariant),
        typeof(ProductVariants),
        typeof(ProductSelection),
        ProductVariants.Car
    );

    /// <summary>
    /// Title reads null until a value is set or bound.
    /// </summary>
    public static readonly BindableProperty TitleProperty = BindableProperty.CreateAttached(
        nameof(Title),
        typeof(string),
        typeof(ProductSelection),
        null
    );

    public ProductSelection()
    {
        InitializeComponent();
    }

    public ProductVariants ProductVariant
    {
        get { return (ProductVariants)GetValue(ProductVariantProperty); }
        set { SetValue(ProductVariantProperty, value); }
    }

    public string Title
    {
        get { return (string)GetValue(TitleProperty); }
        set { SetValue(TitleProperty, value); }
    }
}
