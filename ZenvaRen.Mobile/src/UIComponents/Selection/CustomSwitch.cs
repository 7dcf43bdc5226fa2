/*
 * Extends Switch with four colour bindable properties, one for each pairing of the on or off state
 * with the track or the thumb. The class itself only stores these values and reads none of them. A
 * colour change therefore shows only through whatever draws the switch.
 */
namespace ZenvaRen.Mobile.UIComponents.Selection;

/// <summary>
/// A switch whose track and thumb colours differ between on and off; the platform handler paints
/// them.
/// </summary>
public class CustomSwitch : Switch
{
    /// <summary>
    /// None of the four properties has a default, so each is null until set, and whatever reads
    /// them has to handle the unset case.
    /// </summary>
    public static readonly BindableProperty OnBackgroundColorProperty =
        BindableProperty.Create(nameof(OnBackgroundColor), typeof(Color), typeof(CustomSwitch));

    public static readonly BindableProperty OffBackgroundColorProperty =
        BindableProperty.Create(nameof(OffBackgroundColor), typeof(Color), typeof(CustomSwitch));

    public static readonly BindableProperty OnThumbColorProperty =
        BindableProperty.Create(nameof(OnThumbColor), typeof(Color), typeof(CustomSwitch));

    public static readonly BindableProperty OffThumbColorProperty =
        BindableProperty.Create(nameof(OffThumbColor), typeof(Color), typeof(CustomSwitch));

    public Color OnBackgroundColor
    {
        get => (Color)GetValue(OnBackgroundColorProperty);
        set => SetValue(OnBackgroundColorProperty, value);
    }

    public Color OffBackgroundColor
    {
        get => (Color)GetValue(OffBackgroundColorProperty);
        set => SetValue(OffBackgroundColorProperty, value);
    }

    public Color OnThumbColor
    {
        get => (Color)GetValue(OnThumbColorProperty);
        set => SetValue(OnThumbColorProperty, value);
    }

    public Color OffThumbColor
    {
        get => (Color)GetValue(OffThumbColorProperty);
        set => SetValue(OffThumbColorProperty, value);
    }
}
