/*
 * Draws the number as a centred label inside a borderless ellipse. The label is bound to the
 * icon's own Number property, so changing Number redraws the text.
 */
using Microsoft.Maui.Controls.Shapes;
using ZenvaRen.Mobile.UIComponents.Buttons;

namespace ZenvaRen.Mobile.UIComponents.Icons;

/// <summary>
/// A number in a black circle, e.g. a step of a list.
/// </summary>
public class NumberIcon : Border
{
    /// <summary>
    /// Has no default, so an icon whose Number is never set shows 0.
    /// </summary>
    public static readonly BindableProperty NumberProperty =
        BindableProperty.Create(nameof(Number), typeof(int), typeof(NumberIcon));

    public NumberIcon()
    {
        StrokeShape = new Ellipse();
        StrokeThickness = 0;
        // Equal width and height keep the ellipse a circle 32 units across.
        WidthRequest = HeightRequest = 32;
        BackgroundColor = PrimaryButton.BrandColour("MonoBlack");
        var number = new Label { StyleClass = ["MobileDefaultSemibold", "WhiteText"], HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
        number.SetBinding(Label.TextProperty, new Binding(nameof(Number), source: this));
        Content = number;
    }

    public int Number
    {
        get => (int)GetValue(NumberProperty);
        set => SetValue(NumberProperty, value);
    }
}
