using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.Headers;

public partial class ProductIllustration : Image
{
    public ProductIllustration()
    {
        // Must run first so the XAML bindings exist.
        InitializeComponent();
    }

    public ProductVariants ProductVariant
    {
        get => (ProductVariants)GetValue(ProductVariantProperty);
        set => SetValue(ProductVariantProperty, value);
    }

    /// <summary>
    /// Both image and background bind to this property through converters; the Car default means
    /// the header shows car artwork before any binding sets it.
    /// </summary>
    public static readonly BindableProperty ProductVariantProperty = BindableProperty.CreateAttached(
        propertyName: "ProductVariant",
        returnType: typeof(ProductVariants),
        declaringType: typeof(ProductIllustration),
        defaultBindingMode: BindingMode.TwoWay,
        defaultValue: ProductVariants.Car);
}
