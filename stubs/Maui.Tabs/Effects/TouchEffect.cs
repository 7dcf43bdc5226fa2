// Stand-in for the Sharpnado.Tabs.Maui package's TouchEffect (not served here): the attached Color
// a tab style sets is kept; there is no touch ripple to colour.
namespace Sharpnado.Tabs.Effects;

public static class TouchEffect
{
    public static readonly BindableProperty ColorProperty =
        BindableProperty.CreateAttached("Color", typeof(Color), typeof(TouchEffect), null);

    public static Color GetColor(BindableObject view) => (Color)view.GetValue(ColorProperty);

    public static void SetColor(BindableObject view, Color value) => view.SetValue(ColorProperty, value);
}
