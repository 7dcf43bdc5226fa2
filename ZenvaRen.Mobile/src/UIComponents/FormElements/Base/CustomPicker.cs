/*
 * Adds bindable padding and two interaction flags to Picker. They are stored as plain bindable
 * values with no behaviour of their own.
 */
namespace ZenvaRen.Mobile.UIComponents.FormElements.Base;

/// <summary>
/// The picker inside a SelectablePicker. Its platform handler applies the paddings and sets
/// HasBeenFocused on first focus and HasBeenUnfocusedOrSelectedIndexChanged on leaving or picking.
/// </summary>
public class CustomPicker : Picker
{
    /// <summary>
    /// As in the other custom fields, the paddings default to 0d so that the literal matches the
    /// declared double type.
    /// </summary>
    public static readonly BindableProperty PaddingLeftProperty =
        BindableProperty.Create(nameof(PaddingLeft), typeof(double), typeof(CustomPicker), 0d);

    public static readonly BindableProperty PaddingRightProperty =
        BindableProperty.Create(nameof(PaddingRight), typeof(double), typeof(CustomPicker), 0d);

    public static readonly BindableProperty HasBeenFocusedProperty =
        BindableProperty.Create(nameof(HasBeenFocused), typeof(bool), typeof(CustomPicker), false, BindingMode.TwoWay);

    /// <summary>
    /// Like HasBeenFocused, this flag defaults to false and binds TwoWay by default, so once the
    /// picker sets it the value reaches a bound source. Nothing in this class clears it again.
    /// </summary>
    public static readonly BindableProperty HasBeenUnfocusedOrSelectedIndexChangedProperty =
        BindableProperty.Create(nameof(HasBeenUnfocusedOrSelectedIndexChanged), typeof(bool), typeof(CustomPicker), false, BindingMode.TwoWay);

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

    public bool HasBeenFocused
    {
        get => (bool)GetValue(HasBeenFocusedProperty);
        set => SetValue(HasBeenFocusedProperty, value);
    }

    public bool HasBeenUnfocusedOrSelectedIndexChanged
    {
        get => (bool)GetValue(HasBeenUnfocusedOrSelectedIndexChangedProperty);
        set => SetValue(HasBeenUnfocusedOrSelectedIndexChangedProperty, value);
    }
}
