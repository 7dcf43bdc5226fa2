/*
 * Maps each variant to two independent choices, colour and icon side, and applies them through
 * PrimaryButton's shared helpers whenever Variant changes. Every variant shows an arrow, unlike
 * the other button kinds. The fill is transparent and the border width fixed.
 */
namespace ZenvaRen.Mobile.UIComponents.Buttons;

public enum SecondaryButtonVariants
{
    Primary_IconLeft,
    Primary_IconRight,
    White_IconLeft,
    White_IconRight
}

/// <summary>
/// An outlined button with an arrow before (IconLeft, pointing back) or after the text, in black
/// (Primary) or white.
/// </summary>
public class SecondaryButton : Button
{
    public static readonly BindableProperty VariantProperty = BindableProperty.Create(
        nameof(Variant), typeof(SecondaryButtonVariants), typeof(SecondaryButton), SecondaryButtonVariants.Primary_IconRight,
        propertyChanged: (bindable, _, _) => ((SecondaryButton)bindable).ApplyVariant());

    /// <summary>
    /// The change callback does not run for the default Primary_IconRight, so the constructor
    /// applies that look itself.
    /// </summary>
    public SecondaryButton()
    {
        BackgroundColor = Colors.Transparent;
        BorderWidth = 2;
        ApplyVariant();
    }

    public SecondaryButtonVariants Variant
    {
        get => (SecondaryButtonVariants)GetValue(VariantProperty);
        set => SetValue(VariantProperty, value);
    }

    private void ApplyVariant()
    {
        var white = Variant is SecondaryButtonVariants.White_IconLeft or SecondaryButtonVariants.White_IconRight;
        var iconLeft = Variant is SecondaryButtonVariants.Primary_IconLeft or SecondaryButtonVariants.White_IconLeft;
        // Text and border share one colour. For example, White_IconLeft gives white text and
        // border with icon_arrowleft placed before the text.
        TextColor = BorderColor = PrimaryButton.BrandColour(white ? "MonoWhite" : "MonoBlack");
        PrimaryButton.SetIcon(this, iconLeft ? "icon_arrowleft" : "icon_arrowright", iconLeft);
    }
}
