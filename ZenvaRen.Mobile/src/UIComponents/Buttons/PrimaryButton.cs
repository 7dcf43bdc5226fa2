using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.UIComponents.Buttons;

public enum PrimaryButtonVariants
{
    Primary,
    PrimaryWithIcon,
    White,
    WhiteWithIcon
}

/// <summary>
/// The main call to action: a filled button, black (Primary) or white, optionally with an arrow
/// after the text.
/// </summary>
public class PrimaryButton : Button
{
    public static readonly BindableProperty VariantProperty = BindableProperty.Create(
        nameof(Variant), typeof(PrimaryButtonVariants), typeof(PrimaryButton), PrimaryButtonVariants.Primary,
        propertyChanged: (bindable, _, _) => ((PrimaryButton)bindable).ApplyVariant());

    public PrimaryButton()
    {
        ApplyVariant();
    }

    public PrimaryButtonVariants Variant
    {
        get => (PrimaryButtonVariants)GetValue(VariantProperty);
        set => SetValue(VariantProperty, value);
    }

    /// <summary>
    /// A brand colour from the app resources; null before the app has loaded them.
    /// </summary>
    internal static Color BrandColour(string key) => Application.Current?.Resources.GetResourceValue(key) as Color;

    /// <summary>
    /// Puts the arrow icon after the text, or removes it.
    /// </summary>
    internal static void SetIcon(Button button, string icon, bool iconLeft = false)
    {
        button.ImageSource = icon;
        button.ContentLayout = new Button.ButtonContentLayout(
            iconLeft ? Button.ButtonContentLayout.ImagePosition.Left : Button.ButtonContentLayout.ImagePosition.Right, 8);
    }

    private void ApplyVariant()
    {
        var white = Variant is PrimaryButtonVariants.White or PrimaryButtonVariants.WhiteWithIcon;
        BackgroundColor = BrandColour(white ? "MonoWhite" : "MonoBlack");
        TextColor = BrandColour(white ? "MonoBlack" : "MonoWhite");
        SetIcon(this, Variant is PrimaryButtonVariants.PrimaryWithIcon or PrimaryButtonVariants.WhiteWithIcon ? "icon_arrowright" : null);
    }
}
