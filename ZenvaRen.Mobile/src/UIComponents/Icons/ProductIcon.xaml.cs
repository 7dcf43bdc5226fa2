/*
 * Holds a product icon's two settings, icon variant and product variant, which are stored in the
 * bindable property system and read or written through plain property wrappers.
 */
using ZenvaRen.Mobile.UIComponents.Core;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.Icons;

public partial class ProductIcon
{
    /// <summary>
    /// Registered as attached, so it can also be set on other elements; while unset it reads
    /// Primary_32, and bindings default to one-way.
    /// </summary>
    public static readonly BindableProperty IconVariantProperty =
        BindableProperty.CreateAttached("IconVariant", typeof(ProductIconVariants), typeof(ProductIcon), defaultValue: ProductIconVariants.Primary_32, defaultBindingMode: BindingMode.OneWay);
    /// <summary>
    /// While unset this reads Car, and no change callback is registered.
    /// </summary>
    public static readonly BindableProperty ProductVariantProperty =
        BindableProperty.CreateAttached("ProductVariant", typeof(ProductVariants), typeof(ProductIcon), defaultValue: ProductVariants.Car, defaultBindingMode: BindingMode.OneWay);

    public ProductIcon()
    {
        InitializeComponent();
    }

    public ProductIconVariants IconVariant
    {
        get => (ProductIconVariants)GetValue(IconVariantProperty);
        set => SetValue(IconVariantProperty, value);
    }

    public ProductVariants ProductVariant
    {
        get => (ProductVariants)GetValue(ProductVariantProperty);
        set => SetValue(ProductVariantProperty, value);
    }
}
