/*
 * Builds a quote summary card as a vertical stack of five labels, each bound back to one of this
 * view's properties. The background colour follows ProductCategoryVariant through a converter.
 * Formatting is done entirely by binding string formats, so setting any property updates only its
 * own label.
 */
using ZenvaRen.Core;
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.UIComponents.Converters;

namespace ZenvaRen.Mobile.UIComponents.Cards;

/// <summary>
/// Sums up a quick quote on its category's colour: the title, what was searched (e.g.
/// "Registration: AB12 CDE"), the cheapest annual price, the date it was made and a disclaimer.
/// </summary>
public class QuoteResultOverview : ContentView
{
    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(QuoteResultOverview));

    public static readonly BindableProperty QuoteSearchKeyProperty =
        BindableProperty.Create(nameof(QuoteSearchKey), typeof(string), typeof(QuoteResultOverview));

    public static readonly BindableProperty QuoteSearchValueProperty =
        BindableProperty.Create(nameof(QuoteSearchValue), typeof(string), typeof(QuoteResultOverview));

    /// <summary>
    /// Defaults to 0, so a card with no price bound still shows a formatted zero amount.
    /// </summary>
    public static readonly BindableProperty AnnualPriceProperty =
        BindableProperty.Create(nameof(AnnualPrice), typeof(double), typeof(QuoteResultOverview));

    /// <summary>
    /// Defaults to DateTime's default value, which is still passed through the date format if never
    /// set.
    /// </summary>
    public static readonly BindableProperty CreationDateProperty =
        BindableProperty.Create(nameof(CreationDate), typeof(DateTime), typeof(QuoteResultOverview));

    public static readonly BindableProperty DetailsDisclaimerProperty =
        BindableProperty.Create(nameof(DetailsDisclaimer), typeof(string), typeof(QuoteResultOverview));

    public static readonly BindableProperty ProductCategoryVariantProperty =
        BindableProperty.Create(nameof(ProductCategoryVariant), typeof(ProductCategoryVariants), typeof(QuoteResultOverview));

    public QuoteResultOverview()
    {
        // Bound on the view itself, so the whole card's background changes whenever
        // ProductCategoryVariant is set.
        SetBinding(BackgroundColorProperty, new Binding(nameof(ProductCategoryVariant), source: this, converter: new ProductVariantToPrimaryColourConverter()));
        // The search line formats the key, at index 0, through Strings.ColonPlaceholder, then a
        // space and the value at index 1. The price format takes the currency placeholder and
        // replaces its literal {0} with {0:0.00}, so 412.5 shows as 412.50 within the currency
        // text. If the placeholder has no literal {0}, it stays unchanged and no two-decimal
        // format applies.
        Content = new VerticalStackLayout
        {
            Padding = 16,
            Spacing = 8,
            Children =
            {
                Text("MobileLargeSemibold", new Binding(nameof(Title), source: this)),
                Text("MobileDefaultRegular", new MultiBinding
                {
                    StringFormat = Strings.ColonPlaceholder + " {1}",
                    Bindings = { new Binding(nameof(QuoteSearchKey), source: this), new Binding(nameof(QuoteSearchValue), source: this) }
                }),
                Text("MobileGiantSemibold", new Binding(nameof(AnnualPrice), source: this, stringFormat: Strings.CurrencyPlaceholder.Replace("{0}", "{0:0.00}"))),
                Text("MobileSmallRegular", new Binding(nameof(CreationDate), source: this, stringFormat: Strings.DatePlaceholder)),
                Text("MobileSmallRegular", new Binding(nameof(DetailsDisclaimer), source: this))
            }
        };
    }

    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

    public string QuoteSearchKey { get => (string)GetValue(QuoteSearchKeyProperty); set => SetValue(QuoteSearchKeyProperty, value); }

    public string QuoteSearchValue { get => (string)GetValue(QuoteSearchValueProperty); set => SetValue(QuoteSearchValueProperty, value); }

    public double AnnualPrice { get => (double)GetValue(AnnualPriceProperty); set => SetValue(AnnualPriceProperty, value); }

    public DateTime CreationDate { get => (DateTime)GetValue(CreationDateProperty); set => SetValue(CreationDateProperty, value); }

    public string DetailsDisclaimer { get => (string)GetValue(DetailsDisclaimerProperty); set => SetValue(DetailsDisclaimerProperty, value); }

    public ProductCategoryVariants ProductCategoryVariant
    {
        get => (ProductCategoryVariants)GetValue(ProductCategoryVariantProperty);
        set => SetValue(ProductCategoryVariantProperty, value);
    }

    /// <summary>
    /// Creates a label with a single style class and binds its Text. Both a plain Binding and a
    /// MultiBinding can be passed, since both derive from BindingBase.
    /// </summary>
    private static Label Text(string styleClass, BindingBase binding)
    {
        var label = new Label { StyleClass = [styleClass] };
        label.SetBinding(Label.TextProperty, binding);
        return label;
    }
}
