/*
 * Builds the header in code: a product icon beside a two-line text stack, with each child bound to
 * the header's own bindable properties. Every binding names this header as its source, so the
 * children follow DetailText, DetailValue and ProductVariant rather than the BindingContext the
 * header inherits. Setting any of the three properties updates the matching child at once.
 */
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.UIComponents.Icons;

namespace ZenvaRen.Mobile.UIComponents.Headers;

/// <summary>
/// Heads a group of rewards: the product's icon, then DetailText over DetailValue (e.g. the
/// registration the rewards belong to).
/// </summary>
public class RewardsHeader : ContentView
{
    public static readonly BindableProperty DetailTextProperty =
        BindableProperty.Create(nameof(DetailText), typeof(string), typeof(RewardsHeader));

    public static readonly BindableProperty DetailValueProperty =
        BindableProperty.Create(nameof(DetailValue), typeof(string), typeof(RewardsHeader));

    /// <summary>
    /// Defaults to Car, so the icon shows the car variant until a value is bound. The two text
    /// properties have no default and leave their labels empty.
    /// </summary>
    public static readonly BindableProperty ProductVariantProperty =
        BindableProperty.Create(nameof(ProductVariant), typeof(ProductVariants), typeof(RewardsHeader), ProductVariants.Car);

    public RewardsHeader()
    {
        var icon = new ProductIcon { IconVariant = ProductIconVariants.ProductColour_48 };
        icon.SetBinding(ProductIcon.ProductVariantProperty, new Binding(nameof(ProductVariant), source: this));
        var text = new Label { StyleClass = ["MobileSmallRegular", "WhiteText"] };
        text.SetBinding(Label.TextProperty, new Binding(nameof(DetailText), source: this));
        var value = new Label { StyleClass = ["MobileLargeSemibold", "WhiteText"] };
        value.SetBinding(Label.TextProperty, new Binding(nameof(DetailValue), source: this));
        // A spacing of 16 separates the icon from the text stack, and within the stack the detail
        // text sits above the value.
        Content = new HorizontalStackLayout { Spacing = 16, Children = { icon, new VerticalStackLayout { Children = { text, value } } } };
    }

    public string DetailText
    {
        get => (string)GetValue(DetailTextProperty);
        set => SetValue(DetailTextProperty, value);
    }

    public string DetailValue
    {
        get => (string)GetValue(DetailValueProperty);
        set => SetValue(DetailValueProperty, value);
    }

    public ProductVariants ProductVariant
    {
        get => (ProductVariants)GetValue(ProductVariantProperty);
        set => SetValue(ProductVariantProperty, value);
    }
}
