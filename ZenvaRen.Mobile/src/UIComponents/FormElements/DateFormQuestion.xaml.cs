/*
 * Wraps a date picker defined in the accompanying XAML as a form question, exposing its text,
 * validation state and focus-tracking flags as bindable properties so a page can bind them to a
 * view model. The picker is handed to the ComposedFocusableElement base through InnerElement, and
 * the picker's date-selected event is re-raised as this control's DateSelected event.
 * InitializeComponent must run in the constructor before InnerElement is read, since it creates
 * the picker field.
 */
using ZenvaRen.Core.Validators;
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.Views.Common;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.FormElements;

public partial class DateFormQuestion : ComposedFocusableElement
{
    public static readonly BindableProperty QuestionTextProperty =
        BindableProperty.Create(nameof(QuestionText), typeof(string), typeof(DateFormQuestion));

    public static readonly BindableProperty PlaceholderTextProperty =
        BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(DateFormQuestion));

    /// <summary>
    /// Two-way by default, so a validating value assigned here flows back to the bound source
    /// without the binding declaring a mode; it is null until set.
    /// </summary>
    public static readonly BindableProperty ValidatingDateProperty =
        BindableProperty.Create(nameof(ValidatingDate), typeof(IValidatingValue<DateTime?>), typeof(DateFormQuestion),
            null, BindingMode.TwoWay);

    /// <summary>
    /// These flags are also two-way and start at false, so changes made on the control update the
    /// view model's copy.
    /// </summary>
    public static readonly BindableProperty HasBeenFocusedProperty =
        BindableProperty.Create(nameof(HasBeenFocused), typeof(bool), typeof(DateFormQuestion),
            false, BindingMode.TwoWay);

    public static readonly BindableProperty HasBeenUnfocusedOrDateSelectedProperty =
        BindableProperty.Create(nameof(HasBeenUnfocusedOrDateSelected), typeof(bool), typeof(DateFormQuestion),
            false, BindingMode.TwoWay);

    public static readonly BindableProperty HasUserAttemptedFormSubmissionProperty =
        BindableProperty.Create(nameof(HasUserAttemptedFormSubmission), typeof(bool), typeof(DateFormQuestion),
            false, BindingMode.TwoWay);

    /// <summary>
    /// No default is given, so an unset variant reads as the enum's zero value.
    /// </summary>
    public static readonly BindableProperty ProductCategoryVariantProperty =
        BindableProperty.Create(nameof(ProductCategoryVariant), typeof(ProductCategoryVariants), typeof(DateFormQuestion));

    /// <summary>
    /// Unset means the getter's cast yields null.
    /// </summary>
    public static readonly BindableProperty NextElementProperty =
        BindableProperty.Create(nameof(NextElement), typeof(VisualElement), typeof(DateFormQuestion));

    public DateFormQuestion()
    {
        InitializeComponent();
    }

    public event EventHandler<DateChangedEventArgs>? DateSelected;

    public ProductCategoryVariants ProductCategoryVariant
    {
        get => (ProductCategoryVariants)GetValue(ProductCategoryVariantProperty);
        set => SetValue(ProductCategoryVariantProperty, value);
    }

    public IValidatingValue<DateTime?> ValidatingDate
    {
        get => (IValidatingValue<DateTime?>)GetValue(ValidatingDateProperty);
        set => SetValue(ValidatingDateProperty, value);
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

    public bool HasUserAttemptedFormSubmission
    {
        get => (bool)GetValue(HasUserAttemptedFormSubmissionProperty);
        set => SetValue(HasUserAttemptedFormSubmissionProperty, value);
    }

    public string QuestionText
    {
        get => (string)GetValue(QuestionTextProperty);
        set => SetValue(QuestionTextProperty, value);
    }

    public string PlaceholderText
    {
        get => (string)GetValue(PlaceholderTextProperty);
        set => SetValue(PlaceholderTextProperty, value);
    }

    public VisualElement NextElement
    {
        get => (VisualElement)GetValue(NextElementProperty);
        set => SetValue(NextElementProperty, value);
    }

    /// <summary>
    /// The base class works with this picker instead of the composed control itself.
    /// </summary>
    public override VisualElement InnerElement => customDatePicker;

    private void CustomDatePicker_DateSelected(object sender, DateChangedEventArgs e)
    {
        // The null-conditional call does nothing when no one has subscribed, and the picker's own
        // sender and arguments pass through unchanged rather than this control.
        DateSelected?.Invoke(sender, e);
    }
}
