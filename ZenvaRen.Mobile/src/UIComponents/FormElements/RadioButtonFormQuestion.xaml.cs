/*
 * Defines the bindable properties of a .NET MAUI radio-button question control: eleven
 * RadioButtonBox option slots, question and subcopy text, a validating value, an extra question
 * view with its trigger, a stack orientation, a submission-attempt flag and a nullable product
 * category variant. Each CLR property is a thin wrapper that reads and writes its backing
 * BindableProperty through GetValue and SetValue. Values set in markup, by bindings or in code
 * therefore all land in the same per-instance store.
 */
using System.Diagnostics.CodeAnalysis;
using ZenvaRen.Core.Validators;

using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.UIComponents.FormElements.Base;

namespace ZenvaRen.Mobile.UIComponents.FormElements;

public partial class RadioButtonFormQuestion
{
	/// <summary>
	/// No default value is registered, so an option slot that is never assigned reads as null. The
	/// same holds for every reference-typed property below that passes no default.
	/// </summary>
	public static readonly BindableProperty RadioButton1Property = BindableProperty.Create(
		nameof(RadioButton1),
		typeof(RadioButtonBox),
		typeof(RadioButtonFormQuestion)
	);

	public RadioButtonBox RadioButton1
	{
		// The null-forgiving operator only quiets the compiler. Casting an unset slot still yields
		// null, so callers must not assume every one of the eleven slots is filled.
		get => (RadioButtonBox)GetValue(RadioButton1Property)!;
		set => SetValue(RadioButton1Property, value);
	}

	public static readonly BindableProperty RadioButton2Property = BindableProperty.Create(
		nameof(RadioButton2),
		typeof(RadioButtonBox),
		typeof(RadioButtonFormQuestion)
	);

	public RadioButtonBox RadioButton2
	{
		get => (RadioButtonBox)GetValue(RadioButton2Property)!;
		set => SetValue(RadioButton2Property, value);
	}

	public static readonly BindableProperty RadioButton3Property = BindableProperty.Create(
		nameof(RadioButton3),
		typeof(RadioButtonBox),
		typeof(RadioButtonFormQuestion)
	);

	public RadioButtonBox RadioButton3
	{
		get => (RadioButtonBox)GetValue(RadioButton3Property)!;
		set => SetValue(RadioButton3Property, value);
	}

	public static readonly BindableProperty RadioButton4Property = BindableProperty.Create(
		nameof(RadioButton4),
		typeof(RadioButtonBox),
		typeof(RadioButtonFormQuestion)
	);

	public RadioButtonBox RadioButton4
	{
		get => (RadioButtonBox)GetValue(RadioButton4Property)!;
		set => SetValue(RadioButton4Property, value);
	}

	public static readonly BindableProperty RadioButton5Property = BindableProperty.Create(
		nameof(RadioButton5),
		typeof(RadioButtonBox),
		typeof(RadioButtonFormQuestion)
	);

	public RadioButtonBox RadioButton5
	{
		get => (RadioButtonBox)GetValue(RadioButton5Property)!;
		set => SetValue(RadioButton5Property, value);
	}

	public static readonly BindableProperty RadioButton6Property = BindableProperty.Create(
		nameof(RadioButton6),
		typeof(RadioButtonBox),
		typeof(RadioButtonFormQuestion)
	);

	public RadioButtonBox RadioButton6
	{
		get => (RadioButtonBox)GetValue(RadioButton6Property)!;
		set => SetValue(RadioButton6Property, value);
	}

	public static readonly BindableProperty RadioButton7Property = BindableProperty.Create(
		nameof(RadioButton7),
		typeof(RadioButtonBox),
		typeof(RadioButtonFormQuestion)
	);

	public RadioButtonBox RadioButton7
	{
		get => (RadioButtonBox)GetValue(RadioButton7Property)!;
		set => SetValue(RadioButton7Property, value);
	}

	public static readonly BindableProperty RadioButton8Property = BindableProperty.Create(
		nameof(RadioButton8),
		typeof(RadioButtonBox),
		typeof(RadioButtonFormQuestion)
	);

	public RadioButtonBox RadioButton8
	{
		get => (RadioButtonBox)GetValue(RadioButton8Property)!;
		set => SetValue(RadioButton8Property, value);
	}
	
	public static readonly BindableProperty RadioButton9Property = BindableProperty.Create(
		nameof(RadioButton9),
		typeof(RadioButtonBox),
		typeof(RadioButtonFormQuestion)
	);

	public RadioButtonBox RadioButton9
	{
		get => (RadioButtonBox)GetValue(RadioButton9Property)!;
		set => SetValue(RadioButton9Property, value);
	}

	/// <summary>
	/// The slots are independent. Setting RadioButton10 does not require RadioButton9 to be set,
	/// and nothing in this class relates one slot to another or limits how many are used.
	/// </summary>
	public static readonly BindableProperty RadioButton10Property = BindableProperty.Create(
		nameof(RadioButton10),
		typeof(RadioButtonBox),
		typeof(RadioButtonFormQuestion)
	);

	public RadioButtonBox RadioButton10
	{
		get => (RadioButtonBox)GetValue(RadioButton10Property)!;
		set => SetValue(RadioButton10Property, value);
	}

	public static readonly BindableProperty RadioButton11Property = BindableProperty.Create(
		nameof(RadioButton11),
		typeof(RadioButtonBox),
		typeof(RadioButtonFormQuestion)
	);

	public RadioButtonBox RadioButton11
	{
		get => (RadioButtonBox)GetValue(RadioButton11Property)!;
		set => SetValue(RadioButton11Property, value);
	}

	public static readonly BindableProperty QuestionTextProperty = BindableProperty.Create(
		nameof(QuestionText),
		typeof(string),
		typeof(RadioButtonFormQuestion)
	);

	public string QuestionText
	{
		get => (string)GetValue(QuestionTextProperty)!;
		set => SetValue(QuestionTextProperty, value);
	}

	public static readonly BindableProperty SubcopyTextProperty = BindableProperty.Create(
		nameof(SubcopyText),
		typeof(string),
		typeof(RadioButtonFormQuestion)
	);

	public string SubcopyText
	{
		get => (string)GetValue(SubcopyTextProperty)!;
		set => SetValue(SubcopyTextProperty, value);
	}

	/// <summary>
	/// Typed as the IValidatingValue interface, so any implementation can be bound. Like the slots,
	/// it defaults to null.
	/// </summary>
	public static readonly BindableProperty ValidatingValueProperty = BindableProperty.Create(
		nameof(ValidatingValue),
		typeof(IValidatingValue),
		typeof(RadioButtonFormQuestion)
	);

	public IValidatingValue ValidatingValue
	{
		get => (IValidatingValue)GetValue(ValidatingValueProperty)!;
		set => SetValue(ValidatingValueProperty, value);
	}

	/// <summary>
	/// Typed as object, so any value, such as an enum member or a string, can be bound. This class
	/// only stores it and does no comparison of its own.
	/// </summary>
	public static readonly BindableProperty ExtraQuestionTriggerProperty = BindableProperty.Create(
		nameof(ExtraQuestionTrigger),
		typeof(object),
		typeof(RadioButtonFormQuestion)
	);

	public object ExtraQuestionTrigger
	{
		// No cast is needed because the property is typed object. Whatever was set comes back
		// unchanged, null included.
		get => GetValue(ExtraQuestionTriggerProperty);
		set => SetValue(ExtraQuestionTriggerProperty, value);
	}

	public static readonly BindableProperty ExtraQuestionProperty = BindableProperty.Create(
		nameof(ExtraQuestion),
		typeof(View),
		typeof(RadioButtonFormQuestion)
	);

	public View ExtraQuestion
	{
		get => (View)GetValue(ExtraQuestionProperty)!;
		set => SetValue(ExtraQuestionProperty, value);
	}

	/// <summary>
	/// The fourth argument registers Vertical as the default, so an Orientation that is never set
	/// reads Vertical.
	/// </summary>
	public static readonly BindableProperty OrientationProperty = BindableProperty.Create(
		nameof(Orientation),
		typeof(StackOrientation),
		typeof(RadioButtonFormQuestion),
		StackOrientation.Vertical
	);

	public StackOrientation Orientation
	{
		// Unboxing is safe when nothing has been set, because Vertical is stored as the initial
		// value.
		get => (StackOrientation)GetValue(OrientationProperty)!;
		set => SetValue(OrientationProperty, value);
	}

	/// <summary>
	/// BindingMode.TwoWay becomes the default mode for bindings on this property. A change made on
	/// the control flows back to the bound source without the binding asking for it. The value
	/// starts as false.
	/// </summary>
	public static readonly BindableProperty HasUserAttemptedFormSubmissionProperty = BindableProperty.Create(
		nameof(HasUserAttemptedFormSubmission),
		typeof(bool),
		typeof(RadioButtonFormQuestion),
		false,
		BindingMode.TwoWay
	);

	public bool HasUserAttemptedFormSubmission
	{
		// No null-forgiving operator is used because the registered default false means an unset
		// property still unboxes to a bool.
		get => (bool)GetValue(HasUserAttemptedFormSubmissionProperty);
		set => SetValue(HasUserAttemptedFormSubmissionProperty, value);
	}

	/// <summary>
	/// Registered as a nullable enum with no default, so it starts as null until a variant is set.
	/// </summary>
	public static readonly BindableProperty ProductCategoryVariantProperty = BindableProperty.Create(
		nameof(ProductCategoryVariant),
		typeof(ProductCategoryVariants?),
		typeof(RadioButtonFormQuestion)
	);

	public ProductCategoryVariants? ProductCategoryVariant
	{
		// Casting to the nullable type lets a stored null come through as null. A cast to the
		// plain enum would throw instead.
		get => (ProductCategoryVariants?)GetValue(ProductCategoryVariantProperty);
		set => SetValue(ProductCategoryVariantProperty, value);
	}

	public RadioButtonFormQuestion()
	{
		// Builds the child elements declared in the control's XAML, so it must run before they are
		// used. The static BindableProperty fields already exist before this runs.
		InitializeComponent();
	}
}
