/*
 * A reusable header view for a step-by-step question flow, holding a title, step counts and a
 * product variant as bindable properties that its XAML layout and host pages can bind to.
 */
using ZenvaRen.Core;
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.Headers;

public partial class QuestionHeader : ContentView
{
    /// <summary>
    /// These serve as registration defaults, so a header with nothing set reports step 1 of 5.
    /// </summary>
    private const int DefaultTotalSteps = 5;
    private const int DefaultCurrentStep = 1;

    /// <summary>
    /// Registered with CreateAttached but read and written below through this instance's GetValue
    /// and SetValue; TwoWay makes bindings write changes back to their source by default.
    /// </summary>
    public static readonly BindableProperty TitleProperty = BindableProperty.CreateAttached("Title", typeof(string), typeof(QuestionHeader), default(string), BindingMode.TwoWay);
    public static readonly BindableProperty TotalStepsProperty = BindableProperty.CreateAttached("TotalSteps", typeof(int), typeof(QuestionHeader), DefaultTotalSteps, BindingMode.TwoWay);
    public static readonly BindableProperty CurrentStepProperty = BindableProperty.CreateAttached("CurrentStep", typeof(int), typeof(QuestionHeader), DefaultCurrentStep, BindingMode.TwoWay);
    /// <summary>
    /// Defaults to Car when no variant is assigned.
    /// </summary>
    public static readonly BindableProperty ProductVariantProperty = BindableProperty.CreateAttached("ProductVariant", typeof(ProductVariants), typeof(QuestionHeader), ProductVariants.Car, BindingMode.TwoWay);

    public QuestionHeader()
    {
        // Builds the XAML-declared child elements, which must exist before any bindings reach
        // them.
        InitializeComponent();
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public int TotalSteps
    {
        get => (int)GetValue(TotalStepsProperty);
        set => SetValue(TotalStepsProperty, value);
    }

    public int CurrentStep
    {
        get => (int)GetValue(CurrentStepProperty);
        set => SetValue(CurrentStepProperty, value);
    }

    public ProductVariants ProductVariant
    {
        get => (ProductVariants)GetValue(ProductVariantProperty);
        set => SetValue(ProductVariantProperty, value);
    }
}
