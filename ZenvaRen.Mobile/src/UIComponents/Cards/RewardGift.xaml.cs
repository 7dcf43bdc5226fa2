/*
 * A .NET MAUI view that holds an icon, a title and an HTML string as one-way bindable properties,
 * each defaulting to null, so a page can supply them through bindings or plain setters.
 */
namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class RewardGift : ContentView
{
    public static readonly BindableProperty IconProperty = BindableProperty.Create(
        propertyName: nameof(Icon),
        returnType: typeof(ImageSource),
        declaringType: typeof(RewardGift),
        defaultValue: default(ImageSource),
        defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty GiftTitleProperty = BindableProperty.Create(
        propertyName: nameof(GiftTitle),
        returnType: typeof(string),
        declaringType: typeof(RewardGift),
        defaultValue: default(string),
        defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty HtmlContentProperty = BindableProperty.Create(
        propertyName: nameof(HtmlContent),
        returnType: typeof(string),
        declaringType: typeof(RewardGift),
        defaultValue: default(string),
        defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// InitializeComponent loads the paired XAML markup and must run before any of its named
    /// elements are used.
    /// </summary>
    public RewardGift()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Bindings call SetValue directly and skip these wrappers, so logic added to a setter will not
    /// run for bound values.
    /// </summary>
    public ImageSource Icon
    {
        get => (ImageSource)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    public string GiftTitle
    {
        get => (string)GetValue(GiftTitleProperty);
        set => SetValue(GiftTitleProperty, value);
    }

    /// <summary>
    /// Stored as a raw string; nothing here parses or checks the HTML.
    /// </summary>
    public string HtmlContent
    {
        get => (string)GetValue(HtmlContentProperty);
        set => SetValue(HtmlContentProperty, value);
    }
}
