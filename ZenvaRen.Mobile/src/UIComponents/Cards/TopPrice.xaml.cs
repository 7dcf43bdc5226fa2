/*
 * Shows a provider's top price in a card view. Each value lives in a BindableProperty and is read
 * and written through a typed wrapper property. The price text is not bound in markup;
 * OnPropertyChanged writes it into PriceSpan, so the card shows whichever of AnnualPrice or
 * FormattedPrice changed last.
 */
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Core;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class TopPrice : ContentView
{
    public static readonly BindableProperty ProviderProperty = BindableProperty.CreateAttached(
        "Provider",
        typeof(string),
        typeof(TopPrice),
        null);
    
    public static readonly BindableProperty ProviderImageUrlProperty = BindableProperty.CreateAttached(
        "ProviderImageUrl",
        typeof(Uri),
        typeof(TopPrice),
        null);
    
    public static readonly BindableProperty AnnualPriceProperty = BindableProperty.CreateAttached(
        "AnnualPrice",
        typeof(double),
        typeof(TopPrice),
        null);

    public static readonly BindableProperty FormattedPriceProperty = BindableProperty.CreateAttached(
        nameof(FormattedPrice),
        typeof(string),
        typeof(TopPrice),
        null);

    /// <summary>
    /// Unlike the other value properties, this one is registered with Create and defaults to
    /// ProductVariants.Car when nothing sets it.
    /// </summary>
    public static readonly BindableProperty ProductVariantProperty = BindableProperty.Create(
        nameof(ProductVariant),
        typeof(ProductVariants),
        typeof(TopPrice),
        ProductVariants.Car);
    
    /// <summary>
    /// No default value is given, so Command stays null until something sets or binds it.
    /// </summary>
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(
        nameof(Command),
        typeof(System.Windows.Input.ICommand),
        typeof(TopPrice));
    
    public TopPrice()
    {
        // Builds the XAML content, including PriceSpan, which OnPropertyChanged writes to.
        InitializeComponent();
    }

    public string Provider
    {
        get => (string)GetValue(ProviderProperty);
        set => SetValue(ProviderProperty, value);
    }
    
    public Uri ProviderImageUrl
    {
        get => (Uri)GetValue(ProviderImageUrlProperty);
        set => SetValue(ProviderImageUrlProperty, value);
    }
    
    public double AnnualPrice
    {
        get => (double)GetValue(AnnualPriceProperty);
        set => SetValue(AnnualPriceProperty, value);
    }

    public string FormattedPrice
    {
        get => (string)GetValue(FormattedPriceProperty);

        set => SetValue(FormattedPriceProperty, value);
    }

    public ProductVariants ProductVariant
    {
        get => (ProductVariants)GetValue(ProductVariantProperty);
        set => SetValue(ProductVariantProperty, value);
    }
    
    public System.Windows.Input.ICommand Command
    {
        get => (System.Windows.Input.ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    /// <summary>
    /// The registered names match the wrapper names, so SetValue on either price property reaches
    /// the branches below; any other name only goes to the base call.
    /// </summary>
    protected override void OnPropertyChanged(
        [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == AnnualPriceProperty.PropertyName)
        {
            // The number goes through the CurrencyPlaceholder format string, replacing any text
            // set earlier through FormattedPrice.
            PriceSpan.Text = string.Format(Strings.CurrencyPlaceholder, AnnualPrice);
        }
        else if (propertyName == FormattedPriceProperty.PropertyName)
        {
            // Shown exactly as given, with no formatting; a later AnnualPrice change overwrites
            // it.
            PriceSpan.Text = FormattedPrice;
        }
    }
}
