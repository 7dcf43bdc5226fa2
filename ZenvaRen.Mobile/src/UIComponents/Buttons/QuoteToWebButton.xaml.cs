/*
 * A tappable content view that keeps its ProductVariant, Title, Command and CommandParameter in
 * bindable properties so that XAML can bind them, and whose tap gesture handler runs the bound
 * command with the bound parameter.
 */
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.Buttons;

public partial class QuoteToWebButton : ContentView
{
    /// <summary>
    /// Defaults to ProductVariants.Car, so the getter returns Car until something sets or binds
    /// another value.
    /// </summary>
    public static readonly BindableProperty ProductVariantProperty =
        BindableProperty.CreateAttached(nameof(ProductVariant), typeof(ProductVariants), typeof(QuoteToWebButton), ProductVariants.Car);

    /// <summary>
    /// Title defaults to null until it is set or bound.
    /// </summary>
    public static readonly BindableProperty TitleProperty =
        BindableProperty.CreateAttached(nameof(Title), typeof(string), typeof(QuoteToWebButton), default);

    /// <summary>
    /// Stays null until bound, and the tap handler's null check allows for that.
    /// </summary>
    public static readonly BindableProperty CommandProperty =
        BindableProperty.CreateAttached(nameof(Command), typeof(System.Windows.Input.ICommand), typeof(QuoteToWebButton), default);

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.CreateAttached(nameof(CommandParameter), typeof(object), typeof(QuoteToWebButton), default);

    public QuoteToWebButton()
    {
        InitializeComponent();
    }

    public ProductVariants ProductVariant
    {
        get => (ProductVariants)GetValue(ProductVariantProperty);
        set => SetValue(ProductVariantProperty, value);
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public System.Windows.Input.ICommand Command
    {
        get => (System.Windows.Input.ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        // Passes CommandParameter as it stands, which may be null; with no Command bound, the tap
        // does nothing.
        Command?.Execute(CommandParameter);
    }
}
