/*
 * Declares the bindable properties of a radio button group and two helpers that keep one box's
 * selection state in line with the group's value. Eleven optional box slots, the shared
 * SelectedValue, an extra question view with its trigger value, the layout orientation, a focus
 * flag and a product category setting are registered here. Both helpers derive IsSelected the same
 * way, so a box counts as selected exactly when its Value equals SelectedValue.
 */
using ZenvaRen.Mobile.UIComponents.Brand;
using Microsoft.Maui.Controls;
using View = Microsoft.Maui.Controls.View;

namespace ZenvaRen.Mobile.UIComponents.FormElements;

public partial class RadioButtonGroup
{
    /// <summary>
    /// Each of the eleven slots holds one RadioButtonBox, defaults to null and binds one way, so a
    /// group may fill only some of them.
    /// </summary>
    public static readonly BindableProperty RadioButton1Property = BindableProperty.Create(nameof(RadioButton1), typeof(RadioButtonBox), typeof(RadioButtonGroup), null, BindingMode.OneWay);
    public static readonly BindableProperty RadioButton2Property = BindableProperty.Create(nameof(RadioButton2), typeof(RadioButtonBox), typeof(RadioButtonGroup), null, BindingMode.OneWay);
    public static readonly BindableProperty RadioButton3Property = BindableProperty.Create(nameof(RadioButton3), typeof(RadioButtonBox), typeof(RadioButtonGroup), null, BindingMode.OneWay);
    public static readonly BindableProperty RadioButton4Property = BindableProperty.Create(nameof(RadioButton4), typeof(RadioButtonBox), typeof(RadioButtonGroup), null, BindingMode.OneWay);
    public static readonly BindableProperty RadioButton5Property = BindableProperty.Create(nameof(RadioButton5), typeof(RadioButtonBox), typeof(RadioButtonGroup), null, BindingMode.OneWay);
    public static readonly BindableProperty RadioButton6Property = BindableProperty.Create(nameof(RadioButton6), typeof(RadioButtonBox), typeof(RadioButtonGroup), null, BindingMode.OneWay);
    public static readonly BindableProperty RadioButton7Property = BindableProperty.Create(nameof(RadioButton7), typeof(RadioButtonBox), typeof(RadioButtonGroup), null, BindingMode.OneWay);
    public static readonly BindableProperty RadioButton8Property = BindableProperty.Create(nameof(RadioButton8), typeof(RadioButtonBox), typeof(RadioButtonGroup), null, BindingMode.OneWay);
    public static readonly BindableProperty RadioButton9Property = BindableProperty.Create(nameof(RadioButton9), typeof(RadioButtonBox), typeof(RadioButtonGroup), null, BindingMode.OneWay);
    public static readonly BindableProperty RadioButton10Property = BindableProperty.Create(nameof(RadioButton10), typeof(RadioButtonBox), typeof(RadioButtonGroup), null, BindingMode.OneWay);
    public static readonly BindableProperty RadioButton11Property = BindableProperty.Create(nameof(RadioButton11), typeof(RadioButtonBox), typeof(RadioButtonGroup), null, BindingMode.OneWay);
    /// <summary>
    /// Binds two way by default so a choice made in the group can flow back to the bound source,
    /// and with no default given it starts as null.
    /// </summary>
    public static readonly BindableProperty SelectedValueProperty = BindableProperty.Create(nameof(SelectedValue), typeof(object), typeof(RadioButtonGroup), defaultBindingMode: BindingMode.TwoWay);
    public static readonly BindableProperty ExtraQuestionTriggerProperty = BindableProperty.Create(nameof(ExtraQuestionTrigger), typeof(object), typeof(RadioButtonGroup), defaultBindingMode: BindingMode.OneWay);
    public static readonly BindableProperty ExtraQuestionProperty = BindableProperty.Create(nameof(ExtraQuestion), typeof(View), typeof(RadioButtonGroup), defaultBindingMode: BindingMode.OneWay);
    /// <summary>
    /// Orientation starts vertical and, with no mode given, binds one way.
    /// </summary>
    public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(RadioButtonGroup), StackOrientation.Vertical);
    /// <summary>
    /// Starts false and binds two way, so the group can write the focused state back to its source.
    /// </summary>
    public static readonly BindableProperty HasBeenFocusedProperty = BindableProperty.Create(nameof(HasBeenFocused), typeof(bool), typeof(RadioButtonGroup), false, BindingMode.TwoWay);
    /// <summary>
    /// Registered under the name ProductCategoryVariants, with a null default.
    /// </summary>
    public static readonly BindableProperty ProductCategoryVariantProperty = BindableProperty.Create(nameof(ProductCategoryVariants), typeof(ProductCategoryVariants?), typeof(RadioButtonGroup), null, BindingMode.OneWay);


    /// <summary>
    /// Uses static object.Equals, so two nulls match and boxed values must share a type: a Value of
    /// 3 as int against a SelectedValue of 3 as int selects the box, while 3 as long does not.
    /// </summary>
    private void OnPropertyChanged(RadioButtonBox rb)
    {
        rb.IsSelected = Equals(rb.Value, SelectedValue);
    }

    /// <summary>
    /// Gives the same result as the helper above, so a box whose Value is null reads as selected
    /// while SelectedValue is still at its null default.
    /// </summary>
    private void OnSelectedValueChanged(RadioButtonBox rb)
    {
        rb.IsSelected = Equals(rb.Value, SelectedValue);
    }
}
