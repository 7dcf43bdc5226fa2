/*
 * A .NET MAUI question view whose settings are bindable properties: question text, subcopy, how
 * many number boxes, an optional extra question with its trigger, a product category variant, and
 * a validating nullable integer. The view watches whichever validating value is currently bound.
 * OnPropertyChanging unhooks the old object before replacement and OnPropertyChanged hooks the new
 * one. Each time that object's Value changes, its Validate method runs again.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ZenvaRen.Core.Validators;
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.UIComponents.FormElements.Base;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace ZenvaRen.Mobile.UIComponents.FormElements;

public partial class NumberBoxFormQuestion : ContentView
{
    public static readonly BindableProperty NumberBoxesCountProperty = BindableProperty.Create(
        nameof(NumberBoxesCount), typeof(int), typeof(NumberBoxFormQuestion));

    public static readonly BindableProperty QuestionTextProperty = BindableProperty.Create(
        nameof(QuestionText), typeof(string), typeof(NumberBoxFormQuestion));

    public static readonly BindableProperty SubcopyTextProperty = BindableProperty.Create(
        nameof(SubcopyText), typeof(string), typeof(NumberBoxFormQuestion));

    public static readonly BindableProperty ValidatingValueProperty = BindableProperty.Create(
        nameof(ValidatingValue), typeof(IValidatingValue<int?>), typeof(NumberBoxFormQuestion));

    /// <summary>
    /// Two-way binding lets a value set on this view flow back to the bound source. It starts false
    /// until a submission attempt is recorded.
    /// </summary>
    public static readonly BindableProperty HasUserAttemptedFormSubmissionProperty = BindableProperty.Create(
        nameof(HasUserAttemptedFormSubmission), typeof(bool), typeof(NumberBoxFormQuestion), false, BindingMode.TwoWay);

    public static readonly BindableProperty ExtraQuestionProperty = BindableProperty.Create(
        nameof(ExtraQuestion), typeof(View), typeof(NumberBoxFormQuestion));

    /// <summary>
    /// The nullable enum type lets the property be null when no variant applies.
    /// </summary>
    public static readonly BindableProperty ProductCategoryVariantProperty =
        BindableProperty.Create(nameof(ProductCategoryVariant), typeof(ProductCategoryVariants?),
            typeof(NumberBoxFormQuestion));

    /// <summary>
    /// Typed as object so a bound value of any type is accepted, as is its companion
    /// ExtraQuestionTriggerValue.
    /// </summary>
    public static readonly BindableProperty ExtraQuestionTriggerProperty = BindableProperty.Create(
        nameof(ExtraQuestionTrigger), typeof(object), typeof(NumberBoxFormQuestion));

    public static readonly BindableProperty ExtraQuestionTriggerValueProperty = BindableProperty.Create(
        nameof(ExtraQuestionTriggerValue), typeof(object), typeof(NumberBoxFormQuestion));

    public NumberBoxFormQuestion()
    {
        // Builds the XAML-defined children, so it must run before any of them are touched.
        InitializeComponent();
    }

    public ProductCategoryVariants? ProductCategoryVariant
    {
        get => (ProductCategoryVariants?)GetValue(ProductCategoryVariantProperty);
        set => SetValue(ProductCategoryVariantProperty, value);
    }

    public int NumberBoxesCount
    {
        get => (int)GetValue(NumberBoxesCountProperty);
        set => SetValue(NumberBoxesCountProperty, value);
    }


    public IValidatingValue<int?> ValidatingValue
    {
        get => (IValidatingValue<int?>)GetValue(ValidatingValueProperty);
        set => SetValue(ValidatingValueProperty, value);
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

    public string SubcopyText
    {
        get => (string)GetValue(SubcopyTextProperty);
        set => SetValue(SubcopyTextProperty, value);
    }

    public View ExtraQuestion
    {
        get => (View)GetValue(ExtraQuestionProperty);
        set => SetValue(ExtraQuestionProperty, value);
    }


    public object ExtraQuestionTrigger
    {
        get => GetValue(ExtraQuestionTriggerProperty);
        set => SetValue(ExtraQuestionTriggerProperty, value);
    }

    public object ExtraQuestionTriggerValue
    {
        get => GetValue(ExtraQuestionTriggerValueProperty);
        set => SetValue(ExtraQuestionTriggerValueProperty, value);
    }


    /// <summary>
    /// Runs after the new value is stored. Together with OnPropertyChanging it keeps one
    /// subscription on the current object. When A is replaced by B, Changing detaches from A while
    /// A is still stored, then Changed attaches to B.
    /// </summary>
    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // A null check is needed because the binding can clear the value, and there is then
        // nothing to subscribe to.
        if (propertyName == ValidatingValueProperty.PropertyName && ValidatingValue != null)
        {
            ValidatingValue.PropertyChanged += ValidatingValue_PropertyChanged;
        }
    }

    protected override void OnPropertyChanging([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanging(propertyName);

        // The getter still returns the outgoing object here, so this is the one place its handler
        // can be removed.
        if (propertyName == ValidatingValueProperty.PropertyName && ValidatingValue != null)
        {
            ValidatingValue.PropertyChanged -= ValidatingValue_PropertyChanged;
        }
    }

    /// <summary>
    /// Only changes to Value re-run validation. Notifications for any other property on the
    /// validating object are ignored.
    /// </summary>
    private void ValidatingValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(ValidatingValue.Value))
        {
            // This reads the property rather than the sender. The two are the same object, because
            // older objects are always unhooked before being replaced.
            ValidatingValue.Validate();
        }
    }
}
