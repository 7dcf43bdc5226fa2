/*
 * Defines a form question view whose settings come in through bindable properties: the question
 * and subcopy strings, an IValidatingValue<string>, an entry Style, a variant enum, a product
 * category and a following VisualElement. Three boolean state flags are two-way, so values set on
 * the view also reach the bound source. Each CLR property is a thin wrapper over
 * GetValue/SetValue, so bindings, styles and code all share one stored value. The layout comes
 * from the XAML partial, which InitializeComponent loads, and TextField exposes its entry control.
 */
using CommunityToolkit.Maui.Views;
using ZenvaRen.Core.Validators;
using ZenvaRen.Mobile.UIComponents.FormElements.Base;
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.FormElements;

public partial class EntryFormQuestion : ContentView
{
    /// <summary>
    /// Each registration passes nameof of its CLR wrapper, so the registered name and the wrapper
    /// stay in step and XAML bindings to QuestionText resolve; with no binding the value is null.
    /// </summary>
    public static readonly BindableProperty QuestionTextProperty = BindableProperty.Create(
        nameof(QuestionText),
        typeof(string),
        typeof(EntryFormQuestion),
        default(string),
        BindingMode.OneWay
    );

    public static readonly BindableProperty SubcopyTextProperty = BindableProperty.Create(
        nameof(SubcopyText),
        typeof(string),
        typeof(EntryFormQuestion),
        default(string),
        BindingMode.OneWay
    );

    /// <summary>
    /// One-way, so the view receives the validating object from its source but never pushes a new
    /// reference back.
    /// </summary>
    public static readonly BindableProperty ValidatingValueProperty = BindableProperty.Create(
        nameof(ValidatingValue),
        typeof(IValidatingValue<string>),
        typeof(EntryFormQuestion),
        default(IValidatingValue<string>),
        BindingMode.OneWay
    );

    public static readonly BindableProperty EntryStyleProperty = BindableProperty.Create(
        nameof(EntryStyle),
        typeof(Style),
        typeof(EntryFormQuestion),
        default(Style),
        BindingMode.OneWay
    );

    /// <summary>
    /// TwoWay: when this flag is set on the view, the bound source property gets the same value, so
    /// a page can read whether the field was ever focused; unbound, it reads false.
    /// </summary>
    public static readonly BindableProperty HasBeenFocusedProperty = BindableProperty.Create(
        nameof(HasBeenFocused),
        typeof(bool),
        typeof(EntryFormQuestion),
        default(bool),
        BindingMode.TwoWay
    );

    /// <summary>
    /// Also TwoWay, letting the source learn that focus left the field or entry was completed.
    /// </summary>
    public static readonly BindableProperty HasBeenUnfocusedOrCompletedProperty = BindableProperty.Create(
        nameof(HasBeenUnfocusedOrCompleted),
        typeof(bool),
        typeof(EntryFormQuestion),
        default(bool),
        BindingMode.TwoWay
    );

    /// <summary>
    /// TwoWay as well, so either the page or the view can set it and both sides see the change.
    /// </summary>
    public static readonly BindableProperty HasUserAttemptedFormSubmissionProperty = BindableProperty.Create(
        nameof(HasUserAttemptedFormSubmission),
        typeof(bool),
        typeof(EntryFormQuestion),
        default(bool),
        BindingMode.TwoWay
    );

    /// <summary>
    /// With nothing bound, the question type reads as Text.
    /// </summary>
    public static readonly BindableProperty EntryFormQuestionTypeProperty = BindableProperty.Create(
        nameof(EntryFormQuestionType),
        typeof(EntryFormQuestionVariants),
        typeof(EntryFormQuestion),
        EntryFormQuestionVariants.Text,
        BindingMode.OneWay
    );

    public static readonly BindableProperty ProductCategoryVariantProperty = BindableProperty.Create(
        nameof(ProductCategoryVariant),
        typeof(ProductCategoryVariants),
        typeof(EntryFormQuestion),
        null,
        BindingMode.OneWay
    );

    /// <summary>
    /// Holds whichever element the page binds as the next question, typed only as VisualElement.
    /// </summary>
    public static readonly BindableProperty NextEntryFormQuestionProperty = BindableProperty.Create(
        nameof(NextEntryFormQuestion),
        typeof(VisualElement),
        typeof(EntryFormQuestion),
        default(VisualElement),
        BindingMode.OneWay
    );

    /// <summary>
    /// The getter unboxes the stored object to the enum type.
    /// </summary>
    public EntryFormQuestionVariants EntryFormQuestionType
    {
        get => (EntryFormQuestionVariants)GetValue(EntryFormQuestionTypeProperty);
        set => SetValue(EntryFormQuestionTypeProperty, value);
    }

    public ProductCategoryVariants ProductCategoryVariant
    {
        get => (ProductCategoryVariants)GetValue(ProductCategoryVariantProperty);
        set => SetValue(ProductCategoryVariantProperty, value);
    }

    public IValidatingValue<string> ValidatingValue
    {
        get => (IValidatingValue<string>)GetValue(ValidatingValueProperty);
        set => SetValue(ValidatingValueProperty, value);
    }

    public Style EntryStyle
    {
        get => (Style)GetValue(EntryStyleProperty);
        set => SetValue(EntryStyleProperty, value);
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

    public VisualElement NextEntryFormQuestion
    {
        get => (VisualElement)GetValue(NextEntryFormQuestionProperty);
        set => SetValue(NextEntryFormQuestionProperty, value);
    }

    /// <summary>
    /// Returns the control named entry in the XAML, typed only as VisualElement, so callers see the
    /// members common to visual elements.
    /// </summary>
    public VisualElement TextField => entry;

    public EntryFormQuestion()
	{
        // Builds the XAML tree and assigns the entry field; TextField returns null until this call
        // has run.
        InitializeComponent();
    }
}
