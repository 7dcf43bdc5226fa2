/*
 * A tappable header view that carries a title, a product variant and a content view as bindable
 * properties. Each tap flips a collapsed-by-default IsExpanded flag, and the new value flows back
 * to any two-way binding source.
 */
namespace ZenvaRen.Mobile.UIComponents.Accordions;

public partial class AccordionHeader : ContentView
{

    /// <summary>
    /// Registered with CreateAttached rather than Create, though the Title wrapper below reads and
    /// writes it on this view like an ordinary property.
    /// </summary>
    public static readonly BindableProperty TitleProperty =
       BindableProperty.CreateAttached(
           "Title",
           typeof(string),
           typeof(AccordionHeader),
           default(string)
       );

    /// <summary>
    /// TwoWay by default, so a toggle from a tap is written back to the bound source without the
    /// binding asking for it.
    /// </summary>
    public static readonly BindableProperty IsExpandedProperty =
    BindableProperty.Create(
        nameof(IsExpanded),
        typeof(bool),
        typeof(AccordionHeader),
        false,
        defaultBindingMode: BindingMode.TwoWay
    );

    /// <summary>
    /// Falls back to Car when nothing sets a variant.
    /// </summary>
    public static readonly BindableProperty ProductVariantProperty =
        BindableProperty.CreateAttached(
            "ProductVariant",
            typeof(Brand.ProductVariants),
            typeof(AccordionHeader),
            defaultValue: Brand.ProductVariants.Car
        );

    public static readonly BindableProperty ExpandedContentProperty =
    BindableProperty.Create(
        nameof(ExpandedContent),
        typeof(View),
        typeof(AccordionHeader),
        default(View)
    );

    #region Ctor

    public AccordionHeader()
    {
        InitializeComponent();
    }

    #endregion

    #region Properties

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    public Brand.ProductVariants ProductVariant
    {
        get => (Brand.ProductVariants)GetValue(ProductVariantProperty);
        set => SetValue(ProductVariantProperty, value);
    }

    public View ExpandedContent
    {
        get => (View)GetValue(ExpandedContentProperty);
        set => SetValue(ExpandedContentProperty, value);
    }

    #endregion

    #region Functions

    /// <summary>
    /// Goes through the IsExpanded setter so the bindable property change propagates; successive
    /// taps alternate false, true, false.
    /// </summary>
    void AccordionTapped(object sender, EventArgs e)
    {
        IsExpanded = !IsExpanded;
    }

    #endregion

}
