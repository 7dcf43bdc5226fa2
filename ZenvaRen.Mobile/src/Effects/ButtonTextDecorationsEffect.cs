namespace ZenvaRen.Mobile.Effects;

/// <summary>
/// Underlines or strikes through a button's text: setting the attached TextDecorations adds this
/// effect to the button, and the platform effect draws the decoration.
/// </summary>
public class ButtonTextDecorationsEffect : RoutingEffect
{
    public static readonly BindableProperty TextDecorationsProperty = BindableProperty.CreateAttached(
        "TextDecorations", typeof(TextDecorations), typeof(ButtonTextDecorationsEffect), TextDecorations.None,
        propertyChanged: OnTextDecorationsChanged);

    public static TextDecorations GetTextDecorations(BindableObject view) => (TextDecorations)view.GetValue(TextDecorationsProperty);

    public static void SetTextDecorations(BindableObject view, TextDecorations value) => view.SetValue(TextDecorationsProperty, value);

    private static void OnTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not Button button)
        {
            return;
        }

        var effect = button.Effects.FirstOrDefault(e => e is ButtonTextDecorationsEffect);
        if ((TextDecorations)newValue == TextDecorations.None)
        {
            button.Effects.Remove(effect);
        }
        else if (effect == null)
        {
            button.Effects.Add(new ButtonTextDecorationsEffect());
        }
    }
}
