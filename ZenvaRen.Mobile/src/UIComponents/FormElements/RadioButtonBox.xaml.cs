/*
 * Wraps a radio button in a tappable box with a title, a value, an optional extra question view
 * and a product category variant, all exposed as one-way bindable properties. A tap anywhere on
 * the box hides the keyboard and selects the inner radio button. The box re-raises the inner
 * button's selection as its own Selected event. The extra question view is copied into a container
 * whenever that property changes.
 */
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.FormElements;

public partial class RadioButtonBox : ContentView
{
    public static readonly BindableProperty IsSelectedProperty = 
        BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(RadioButtonBox), false, BindingMode.OneWay); 
    public static readonly BindableProperty ValueProperty =
        BindableProperty.Create(nameof(Value), typeof(object), typeof(RadioButtonBox), null, BindingMode.OneWay);
    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(RadioButtonBox), null, BindingMode.OneWay);
    public static readonly BindableProperty ExtraQuestionProperty =
        BindableProperty.Create(nameof(ExtraQuestion), typeof(View), typeof(RadioButtonBox), null, BindingMode.OneWay);
    public static readonly BindableProperty ProductCategoryVariantProperty =
        BindableProperty.Create(nameof(ProductCategoryVariant), typeof(ProductCategoryVariants), typeof(RadioButtonBox), null, BindingMode.OneWay);

    public event EventHandler<EventArgs> Selected;
    /// <summary>
    /// Resolved once in the constructor from the shared container, so the keyboard service must be
    /// registered there before the first box is built.
    /// </summary>
    readonly ZenvaRen.Core.Services.IKeyboardService keyboardService;

    /// <summary>
    /// Gets/Sets Boolean value that represents if this RadioButton is Selected or not.
    /// </summary>
    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }
    public object Value
    {
        get => (object)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }
    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }
    public View ExtraQuestion
    {
        get => (View)GetValue(ExtraQuestionProperty);
        set => SetValue(ExtraQuestionProperty, value);
    }
    public ProductCategoryVariants ProductCategoryVariant
    {
        get => (ProductCategoryVariants)GetValue(ProductCategoryVariantProperty);
        set => SetValue(ProductCategoryVariantProperty, value);
    }
    public RadioButtonBox()
    {
        InitializeComponent();
        keyboardService = global::ZenvaRen.Core.Container.Container.Current.Resolve<ZenvaRen.Core.Services.IKeyboardService>();
    }

    /// <summary>
    /// Runs for every property change, but only ExtraQuestion is acted on. Setting it to null
    /// empties the container.
    /// </summary>
    protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if(propertyName == ExtraQuestionProperty.PropertyName)
        {
            extraQuestionContainer.Content = ExtraQuestion;
        }
    }

    private void RadioButton_Selected(object sender, EventArgs e)
    {
        // The sender becomes this box rather than the inner control, so subscribers can read the
        // box's Value and Title from it.
        Selected?.Invoke(this, e);
    }

    // Event for tap on whole box.
    private void RadioButtonBox_Tapped(object sender, EventArgs e)
    {
        keyboardService.HideKeyboard();
        RadioButton.IsSelected = true;
    }
}
