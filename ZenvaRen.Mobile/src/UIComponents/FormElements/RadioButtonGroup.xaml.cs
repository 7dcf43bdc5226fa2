/*
 * A view that makes up to eleven RadioButtonBox children act as one single choice, holding the
 * chosen box's Value in SelectedValue and showing ExtraQuestionViewContainer when that value
 * matches ExtraQuestionTrigger and ExtraQuestion is set. The slots feed GetAllRadioButtons, which
 * drops empty ones. Before a slot changes, OnPropertyChanging unhooks Selected from the current
 * boxes. After it changes, OnPropertyChanged syncs each box's IsSelected to SelectedValue and
 * hooks Selected again. A pick by the user runs RadioButton_Selected, which clears the other boxes
 * and writes the picked Value back, while setting SelectedValue from outside marks whichever box
 * has an equal Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.FormElements;

public partial class RadioButtonGroup : ContentView
{
    /// <summary>
    /// The eleven slots have no default, so an unset slot is null and is skipped by
    /// GetAllRadioButtons rather than treated as a box.
    /// </summary>
    public static readonly BindableProperty RadioButton1Property = BindableProperty.Create(nameof(RadioButton1), typeof(RadioButtonBox), typeof(RadioButtonGroup));
    public static readonly BindableProperty RadioButton2Property = BindableProperty.Create(nameof(RadioButton2), typeof(RadioButtonBox), typeof(RadioButtonGroup));
    public static readonly BindableProperty RadioButton3Property = BindableProperty.Create(nameof(RadioButton3), typeof(RadioButtonBox), typeof(RadioButtonGroup));
    public static readonly BindableProperty RadioButton4Property = BindableProperty.Create(nameof(RadioButton4), typeof(RadioButtonBox), typeof(RadioButtonGroup));
    public static readonly BindableProperty RadioButton5Property = BindableProperty.Create(nameof(RadioButton5), typeof(RadioButtonBox), typeof(RadioButtonGroup));
    public static readonly BindableProperty RadioButton6Property = BindableProperty.Create(nameof(RadioButton6), typeof(RadioButtonBox), typeof(RadioButtonGroup));
    public static readonly BindableProperty RadioButton7Property = BindableProperty.Create(nameof(RadioButton7), typeof(RadioButtonBox), typeof(RadioButtonGroup));
    public static readonly BindableProperty RadioButton8Property = BindableProperty.Create(nameof(RadioButton8), typeof(RadioButtonBox), typeof(RadioButtonGroup));
    public static readonly BindableProperty RadioButton9Property = BindableProperty.Create(nameof(RadioButton9), typeof(RadioButtonBox), typeof(RadioButtonGroup));
    public static readonly BindableProperty RadioButton10Property = BindableProperty.Create(nameof(RadioButton10), typeof(RadioButtonBox), typeof(RadioButtonGroup));
    public static readonly BindableProperty RadioButton11Property = BindableProperty.Create(nameof(RadioButton11), typeof(RadioButtonBox), typeof(RadioButtonGroup));
    /// <summary>
    /// Matched against each box's Value with object.Equals, so a value no box carries leaves every
    /// box unselected.
    /// </summary>
    public static readonly BindableProperty SelectedValueProperty = BindableProperty.Create(nameof(SelectedValue), typeof(object), typeof(RadioButtonGroup));
    /// <summary>
    /// Compared through SelectedValue.Equals, so the two must be equal under the runtime type of
    /// SelectedValue; a boxed int 1 does not equal a boxed long 1.
    /// </summary>
    public static readonly BindableProperty ExtraQuestionTriggerProperty = BindableProperty.Create(nameof(ExtraQuestionTrigger), typeof(object), typeof(RadioButtonGroup));
    public static readonly BindableProperty ExtraQuestionProperty = BindableProperty.Create(nameof(ExtraQuestion), typeof(View), typeof(RadioButtonGroup));
    /// <summary>
    /// No logic in this class reads Orientation or HasBeenFocused; they are only stored as bindable
    /// values.
    /// </summary>
    public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(RadioButtonGroup));
    public static readonly BindableProperty HasBeenFocusedProperty = BindableProperty.Create(nameof(HasBeenFocused), typeof(bool), typeof(RadioButtonGroup));
    public static readonly BindableProperty ProductCategoryVariantProperty = BindableProperty.Create(nameof(ProductCategoryVariant), typeof(ProductCategoryVariants?), typeof(RadioButtonGroup));

    public RadioButtonGroup()
    {
        InitializeComponent();
    }

    public RadioButtonBox RadioButton1
    {
        get { return (RadioButtonBox)GetValue(RadioButton1Property); }
        set { SetValue(RadioButton1Property, value); }
    }

    public RadioButtonBox RadioButton2
    {
        get { return (RadioButtonBox)GetValue(RadioButton2Property); }
        set { SetValue(RadioButton2Property, value); }
    }

    public RadioButtonBox RadioButton3
    {
        get { return (RadioButtonBox)GetValue(RadioButton3Property); }
        set { SetValue(RadioButton3Property, value); }
    }

    public RadioButtonBox RadioButton4
    {
        get { return (RadioButtonBox)GetValue(RadioButton4Property); }
        set { SetValue(RadioButton4Property, value); }
    }

    public RadioButtonBox RadioButton5
    {
        get { return (RadioButtonBox)GetValue(RadioButton5Property); }
        set { SetValue(RadioButton5Property, value); }
    }

    public RadioButtonBox RadioButton6
    {
        get { return (RadioButtonBox)GetValue(RadioButton6Property); }
        set { SetValue(RadioButton6Property, value); }
    }

    public RadioButtonBox RadioButton7
    {
        get { return (RadioButtonBox)GetValue(RadioButton7Property); }
        set { SetValue(RadioButton7Property, value); }
    }

    public RadioButtonBox RadioButton8
    {
        get { return (RadioButtonBox)GetValue(RadioButton8Property); }
        set { SetValue(RadioButton8Property, value); }
    }

    public RadioButtonBox RadioButton9
    {
        get { return (RadioButtonBox)GetValue(RadioButton9Property); }
        set { SetValue(RadioButton9Property, value); }
    }

    public RadioButtonBox RadioButton10
    {
        get { return (RadioButtonBox)GetValue(RadioButton10Property); }
        set { SetValue(RadioButton10Property, value); }
    }

    public RadioButtonBox RadioButton11
    {
        get { return (RadioButtonBox)GetValue(RadioButton11Property); }
        set { SetValue(RadioButton11Property, value); }
    }

    public object SelectedValue
    {
        get { return GetValue(SelectedValueProperty); }
        set { SetValue(SelectedValueProperty, value); }
    }

    public object ExtraQuestionTrigger
    {
        get { return GetValue(ExtraQuestionTriggerProperty); }
        set { SetValue(ExtraQuestionTriggerProperty, value); }
    }

    public View ExtraQuestion
    {
        get { return (View)GetValue(ExtraQuestionProperty); }
        set { SetValue(ExtraQuestionProperty, value); }
    }

    public StackOrientation Orientation
    {
        get { return (StackOrientation)GetValue(OrientationProperty); }
        set { SetValue(OrientationProperty, value); }
    }

    public bool HasBeenFocused
    {
        get { return (bool)GetValue(HasBeenFocusedProperty); }
        set { SetValue(HasBeenFocusedProperty, value); }
    }

    public ProductCategoryVariants? ProductCategoryVariant
    {
        get { return (ProductCategoryVariants?)GetValue(ProductCategoryVariantProperty); }
        set { SetValue(ProductCategoryVariantProperty, value); }
    }

    /// <summary>
    /// Only the named properties trigger work here; every other property change passes through to
    /// the base class alone.
    /// </summary>
    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // Any of these three can change the result of ShouldExtraQuestionBeShown, so each one
        // recomputes the container's visibility.
        if (propertyName == SelectedValueProperty.PropertyName || propertyName == ExtraQuestionTriggerProperty.PropertyName || propertyName == ExtraQuestionProperty.PropertyName)
        {
            ExtraQuestionViewContainer.IsVisible = ShouldExtraQuestionBeShown();
        }

        if (propertyName == SelectedValueProperty.PropertyName)
        {
            // Example: with boxes valued "A" and "B" and SelectedValue set to "B", the first box
            // gets IsSelected false and the second true; setting null clears both.
            GetAllRadioButtons().ForEach(rb => rb.IsSelected = object.Equals(rb.Value, SelectedValue));
        }

        if (propertyName == RadioButton1Property.PropertyName ||
            propertyName == RadioButton2Property.PropertyName ||
            propertyName == RadioButton3Property.PropertyName ||
            propertyName == RadioButton4Property.PropertyName ||
            propertyName == RadioButton5Property.PropertyName ||
            propertyName == RadioButton6Property.PropertyName ||
            propertyName == RadioButton7Property.PropertyName ||
            propertyName == RadioButton8Property.PropertyName ||
            propertyName == RadioButton9Property.PropertyName ||
            propertyName == RadioButton10Property.PropertyName ||
            propertyName == RadioButton11Property.PropertyName)
        {
            // Syncing selection first makes a newly placed box reflect the current SelectedValue.
            // Handlers are then attached to every box, since OnPropertyChanging detached them all.
            // A box that stays in its slot therefore ends with one subscription. A box placed in
            // two slots would be subscribed twice.
            GetAllRadioButtons().ForEach(rb => rb.IsSelected = object.Equals(rb.Value, SelectedValue));
            GetAllRadioButtons().ForEach(TryAddEventHandlers);
        }
    }

    /// <summary>
    /// This runs while the old slot value is still in place, so the outgoing box is unhooked and
    /// stops calling RadioButton_Selected after it leaves the group.
    /// </summary>
    protected override void OnPropertyChanging([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanging(propertyName);

        if (propertyName == RadioButton1Property.PropertyName ||
            propertyName == RadioButton2Property.PropertyName ||
            propertyName == RadioButton3Property.PropertyName ||
            propertyName == RadioButton4Property.PropertyName ||
            propertyName == RadioButton5Property.PropertyName ||
            propertyName == RadioButton6Property.PropertyName ||
            propertyName == RadioButton7Property.PropertyName ||
            propertyName == RadioButton8Property.PropertyName ||
            propertyName == RadioButton9Property.PropertyName ||
            propertyName == RadioButton10Property.PropertyName ||
            propertyName == RadioButton11Property.PropertyName)
        {
            // Removing a handler that is not attached is a no-op for C# events, so boxes that were
            // never hooked are unaffected.
            GetAllRadioButtons().ForEach(TryRemoveEventHandlers);
        }
    }

    private void RadioButton_Selected(object sender, EventArgs e)
    {
        // Boxes are compared with the sender by reference. ToList is needed because ForEach exists
        // on List, not on the Where result.
        GetAllRadioButtons().Where(rb => rb != sender).ToList().ForEach(rb => rb.IsSelected = false);
        // After the others are cleared, the sender is expected to be the only box with IsSelected
        // true, so GetSelectedRadioButton returns it.
        SelectedValue = GetSelectedRadioButton().Value;
        // Visibility is set here directly as well, right after the new SelectedValue is written.
        ExtraQuestionViewContainer.IsVisible = ShouldExtraQuestionBeShown();
    }

    /// <summary>
    /// A null selection never shows the extra question, and neither does a matching value when
    /// ExtraQuestion is null.
    /// </summary>
    private bool ShouldExtraQuestionBeShown()
    {
        if (SelectedValue != null && SelectedValue.Equals(ExtraQuestionTrigger) && ExtraQuestion != null)
            return true;
        return false;
    }

    /// <summary>
    /// Builds a new list on each call, in slot order 1 to 11 with nulls removed. Callers can filter
    /// or iterate it without affecting the slots.
    /// </summary>
    private List<RadioButtonBox> GetAllRadioButtons()
    {
        return new List<RadioButtonBox>
        {
            RadioButton1, RadioButton2, RadioButton3,
            RadioButton4, RadioButton5, RadioButton6,
            RadioButton7, RadioButton8, RadioButton9,
            RadioButton10, RadioButton11
        }.Where(rb => rb != null).ToList();
    }

    /// <summary>
    /// Returns the first selected box in slot order, or null when none is selected.
    /// </summary>
    private RadioButtonBox GetSelectedRadioButton()
    {
        return GetAllRadioButtons().FirstOrDefault(rb => rb.IsSelected);
    }

    /// <summary>
    /// The null check lets callers pass any slot value without filtering first.
    /// </summary>
    private void TryRemoveEventHandlers(RadioButtonBox radioButtonBox)
    {
        if (radioButtonBox != null)
        {
            radioButtonBox.Selected -= RadioButton_Selected;
        }
    }

    /// <summary>
    /// Mirrors TryRemoveEventHandlers; every add here is meant to be matched by a removal before
    /// the box leaves its slot.
    /// </summary>
    private void TryAddEventHandlers(RadioButtonBox radioButtonBox)
    {
        if (radioButtonBox != null)
        {
            radioButtonBox.Selected += RadioButton_Selected;
        }
    }
}
