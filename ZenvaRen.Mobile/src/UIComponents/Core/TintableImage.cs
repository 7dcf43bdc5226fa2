namespace ZenvaRen.Mobile.UIComponents.Core;

/// <summary>
/// An image whose pixels the platform renderer paints in TintColor.
/// </summary>
public class TintableImage : Image
{
    public static readonly BindableProperty TintColorProperty =
        BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(TintableImage));

    public Color TintColor
    {
        get => (Color)GetValue(TintColorProperty);
        set => SetValue(TintColorProperty, value);
    }
}
