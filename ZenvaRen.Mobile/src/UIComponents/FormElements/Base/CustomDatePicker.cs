/*
 * Adds bindable settings to DatePicker for padding, a theme variant and two interaction flags. The
 * class holds only the stored values and has no logic of its own.
 */
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.FormElements.Base;

/// <summary>
/// The date picker inside a SelectableDatePicker. Its platform handler applies the paddings, themes
/// the calendar dialog by ProductCategoryVariant and sets HasBeenFocused on first focus and
/// HasBeenUnfocusedOrDateSelected on leaving or picking.
/// </summary>
public class CustomDatePicker : DatePicker
{
    /// <summary>
    /// The padding defaults are written 0d because BindableProperty rejects a default whose type
    /// differs from the declared double.
    /// </summary>
    public static readonly BindableProperty PaddingLeftProperty =
        BindableProperty.Create(nameof(PaddingLeft), typeof(double), typeof(CustomDatePicker), 0d);

    public static readonly BindableProperty PaddingRightProperty =
        BindableProperty.Create(nameof(PaddingRight), typeof(double), typeof(CustomDatePicker), 0d);

    /// <summary>
    /// ProductCategoryVariant is nullable and has no default, so it reads as null until a page sets
    /// it.
    /// </summary>
    public static readonly BindableProperty ProductCategoryVariantProperty =
        BindableProperty.Create(nameof(ProductCategoryVariant), typeof(ProductCategoryVariants?), typeof(CustomDatePicker));

    /// <summary>
    /// Both flags default to false and bind TwoWay by default, so a binding placed on either one
    /// carries the value the picker writes back to its source without naming a mode. Nothing in
    /// this class resets either flag.
    /// </summary>
    public static readonly BindableProperty HasBeenFocusedProperty =
        BindableProperty.Create(nameof(HasBeenFocused), typeof(bool), typeof(CustomDatePicker), false, BindingMode.TwoWay);

    public static readonly BindableProperty HasBeenUnfocusedOrDateSelectedProperty =
        BindableProperty.Create(nameof(HasBeenUnfocusedOrDateSelected), typeof(bool), typeof(CustomDatePicker), false, BindingMode.TwoWay);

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

    public ProductCategoryVariants? ProductCategoryVariant
    {
        get => (ProductCategoryVariants?)GetValue(ProductCategoryVariantProperty);
        set => SetValue(ProductCategoryVariantProperty, value);
    }

    public bool HasBeenFocused
    {
        get => (bool)GetValue(HasBeenFocusedProperty);
        set => SetValue(HasBeenFocusedProperty, value);
    }

    public bool HasBeenUnfocusedOrDateSelected
    {
        get => (bool)GetValue(HasBeenUnfocusedOrDateSelectedProperty);
        set => SetValue(HasBeenUnfocusedOrDateSelectedProperty, value);
    }
}
