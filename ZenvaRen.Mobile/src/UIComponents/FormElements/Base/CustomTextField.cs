/*
 * Adds stored bindable padding, a tint colour and two interaction flags to Entry. The accessors
 * only pass values to and from the bindable store.
 */
namespace ZenvaRen.Mobile.UIComponents.FormElements.Base;

/// <summary>
/// The entry inside a SelectableEntry. Its platform handler applies the paddings and tint and sets
/// HasBeenFocused on first focus and HasBeenUnfocusedOrCompleted on leaving or completing.
/// </summary>
public class CustomTextField : Entry
{
    /// <summary>
    /// Left and right padding are separate doubles rather than one Thickness, and both default to
    /// 0d.
    /// </summary>
    public static readonly BindableProperty PaddingLeftProperty =
        BindableProperty.Create(nameof(PaddingLeft), typeof(double), typeof(CustomTextField), 0d);

    public static readonly BindableProperty PaddingRightProperty =
        BindableProperty.Create(nameof(PaddingRight), typeof(double), typeof(CustomTextField), 0d);

    /// <summary>
    /// TintColor has no default and reads as null until set, unlike the paddings, which read 0.
    /// </summary>
    public static readonly BindableProperty TintColorProperty =
        BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(CustomTextField));

    public static readonly BindableProperty HasBeenFocusedProperty =
        BindableProperty.Create(nameof(HasBeenFocused), typeof(bool), typeof(CustomTextField), false, BindingMode.TwoWay);

    /// <summary>
    /// HasBeenUnfocusedOrCompleted, like HasBeenFocused, defaults to false and binds TwoWay by
    /// default. A page that binds either flag receives the change when it flips without naming a
    /// mode.
    /// </summary>
    public static readonly BindableProperty HasBeenUnfocusedOrCompletedProperty =
        BindableProperty.Create(nameof(HasBeenUnfocusedOrCompleted), typeof(bool), typeof(CustomTextField), false, BindingMode.TwoWay);

    public double PaddingLeft
    {
        get => (double)GetValue(PaddingLeftProperty);
        set => SetValue(PaddingLeftProperty, value);
    }

    public double PaddingRight
    {
        get => (double)GetValue(PaddingRightProperty);
        set => SetValue(PaddingRightProperty, value);
    }

    public Color TintColor
    {
        get => (Color)GetValue(TintColorProperty);
        set => SetValue(TintColorProperty, value);
    }

    public bool HasBeenFocused
    {
        get => (bool)GetValue(HasBeenFocusedProperty);
        set => SetValue(HasBeenFocusedProperty, value);
    }

    public bool HasBeenUnfocusedOrCompleted
    {
        get => (bool)GetValue(HasBeenUnfocusedOrCompletedProperty);
        set => SetValue(HasBeenUnfocusedOrCompletedProperty, value);
    }
}
