/*
 * Like PrimaryButton but without a fill. Variant sets the text colour and whether an arrow follows
 * the text, and it is reapplied through PrimaryButton's helpers on each change.
 */
namespace ZenvaRen.Mobile.UIComponents.Buttons;

public enum TertiaryButtonVariants
{
    Primary,
    PrimaryWithIcon,
    White,
    WhiteWithIcon
}

/// <summary>
/// A text-link button: no background, black (Primary) or white text, optionally with an arrow.
/// </summary>
public class TertiaryButton : Button
{
    public static readonly BindableProperty VariantProperty = BindableProperty.Create(
        nameof(Variant), typeof(TertiaryButtonVariants), typeof(TertiaryButton), TertiaryButtonVariants.Primary,
        propertyChanged: (bindable, _, _) => ((TertiaryButton)bindable).ApplyVariant());

    /// <summary>
    /// The change callback does not run for the default Primary value, so the constructor applies
    /// the black, icon-less look itself.
    /// </summary>
    public TertiaryButton()
    {
        BackgroundColor = Colors.Transparent;
        ApplyVariant();
    }

    public TertiaryButtonVariants Variant
    {
        get => (TertiaryButtonVariants)GetValue(VariantProperty);
        set => SetValue(VariantProperty, value);
    }

    private void ApplyVariant()
    {
        var white = Variant is TertiaryButtonVariants.White or TertiaryButtonVariants.WhiteWithIcon;
        TextColor = PrimaryButton.BrandColour(white ? "MonoWhite" : "MonoBlack");
        // Passing a null icon clears ImageSource, so switching from a WithIcon variant to a plain
        // one removes the arrow.
        PrimaryButton.SetIcon(this, Variant is TertiaryButtonVariants.PrimaryWithIcon or TertiaryButtonVariants.WhiteWithIcon ? "icon_arrowright" : null);
    }
}
