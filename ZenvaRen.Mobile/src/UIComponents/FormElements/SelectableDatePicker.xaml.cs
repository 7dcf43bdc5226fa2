/*
 * Wraps a date picker as a selectable form element bound to a validating nullable date. When
 * ValidatingDate is assigned, a non-null value is pushed into the inner picker. When the user
 * picks a date, the new date is written back, validated, focus moves to NextElement, and
 * DateSelected is raised. Tapping the wrapper focuses the picker.
 */
namespace ZenvaRen.Mobile.UIComponents.FormElements;
using ZenvaRen.Core;
using ZenvaRen.Core.Validators;
using ZenvaRen.Mobile.UIComponents.FormElements.Base;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectableDatePicker : SelectableForm
{
    public event EventHandler<DateChangedEventArgs> DateSelected;

    public static readonly BindableProperty ValidatingDateProperty = BindableProperty.Create(nameof(ValidatingDate), typeof(IValidatingValue<DateTime?>), typeof(SelectableDatePicker), null, BindingMode.OneWay);
    /// <summary>
    /// Defaults to Strings.DatePickerEmptyState and binds two-way.
    /// </summary>
    public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(SelectableDatePicker), Strings.DatePickerEmptyState, BindingMode.TwoWay);

    public IValidatingValue<DateTime?> ValidatingDate
    {
        get { return (IValidatingValue<DateTime?>)GetValue(ValidatingDateProperty); }
        set
        {
            SetValue(ValidatingDateProperty, value);
        }
    }
    public string PlaceholderText
    {
        get { return (string)GetValue(PlaceholderTextProperty); }
        set
        {
            SetValue(PlaceholderTextProperty, value);
        }
    }

    public override VisualElement InnerElement => datePicker;

    public SelectableDatePicker()
    {

        InitializeComponent();
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        if (propertyName == ValidatingDateProperty.PropertyName)
        {
            // A null ValidatingDate or a null Value leaves the picker's current date unchanged.
            if (ValidatingDate?.Value is DateTime datetime)
            {
                datePicker.Date = datetime;
            }
        }
    }

    private void BaseDatePicker_DateSelected(object sender, DateChangedEventArgs e)
    {
        // ValidatingDate has no null check here, so it must be set before a date is picked. The
        // value is written before Validate so validation checks the new date.
        ValidatingDate.Value = e.NewDate;
        ((IValidatingValue)ValidatingDate)?.Validate();
        // Focus advances before DateSelected is raised, so handlers run with focus already on the
        // next element.
        NextElement?.Focus();

        DateSelected?.Invoke(sender, e);
    }

    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        // Routes taps on the wrapper to the inner picker so the whole element opens it.
        datePicker.Focus();
    }
}
