/*
 * Builds a two-part card: a padded badge holding a title and subtitle, then a padded host for
 * whatever view DetailContent supplies. The badge's title text and background are not bound.
 * UpdateBadge sets them in code whenever ValidTitle, InvalidTitle or IsValid changes, while
 * Subtitle and DetailContent flow through ordinary bindings.
 */
using ZenvaRen.Mobile.UIComponents.Buttons;

namespace ZenvaRen.Mobile.UIComponents.Cards;

/// <summary>
/// A card headed by a pass or fail badge: ValidTitle on the brand colour when IsValid, otherwise
/// InvalidTitle in the error colour; Subtitle and DetailContent follow below.
/// </summary>
public class ValidityCard : ContentView
{
    /// <summary>
    /// The callback fires only when the new value differs from the old. UpdateBadge reads all three
    /// properties each time, so the order in which a page sets them does not matter.
    /// </summary>
    public static readonly BindableProperty ValidTitleProperty = BindableProperty.Create(
        nameof(ValidTitle), typeof(string), typeof(ValidityCard), propertyChanged: (bindable, _, _) => ((ValidityCard)bindable).UpdateBadge());

    public static readonly BindableProperty InvalidTitleProperty = BindableProperty.Create(
        nameof(InvalidTitle), typeof(string), typeof(ValidityCard), propertyChanged: (bindable, _, _) => ((ValidityCard)bindable).UpdateBadge());

    public static readonly BindableProperty IsValidProperty = BindableProperty.Create(
        nameof(IsValid), typeof(bool), typeof(ValidityCard), propertyChanged: (bindable, _, _) => ((ValidityCard)bindable).UpdateBadge());

    public static readonly BindableProperty SubtitleProperty =
        BindableProperty.Create(nameof(Subtitle), typeof(string), typeof(ValidityCard));

    public static readonly BindableProperty DetailContentProperty =
        BindableProperty.Create(nameof(DetailContent), typeof(View), typeof(ValidityCard));

    private readonly Label title = new() { StyleClass = ["MobileMediumSemibold"] };
    private readonly VerticalStackLayout badge;

    public ValidityCard()
    {
        var subtitle = new Label { StyleClass = ["MobileSmallRegular"] };
        subtitle.SetBinding(Label.TextProperty, new Binding(nameof(Subtitle), source: this));
        badge = new VerticalStackLayout { Padding = 16, Children = { title, subtitle } };
        var detail = new ContentView { Padding = 16 };
        // ContentProperty here is the inherited ContentView.ContentProperty, so the inner host
        // shows the DetailContent view directly.
        detail.SetBinding(ContentProperty, new Binding(nameof(DetailContent), source: this));
        Content = new VerticalStackLayout { Children = { badge, detail } };
        // This first call paints the default state. IsValid starts false, so the badge shows the
        // error colour and InvalidTitle, which is empty until set.
        UpdateBadge();
    }

    public string ValidTitle
    {
        get => (string)GetValue(ValidTitleProperty);
        set => SetValue(ValidTitleProperty, value);
    }

    public string InvalidTitle
    {
        get => (string)GetValue(InvalidTitleProperty);
        set => SetValue(InvalidTitleProperty, value);
    }

    public bool IsValid
    {
        get => (bool)GetValue(IsValidProperty);
        set => SetValue(IsValidProperty, value);
    }

    public string Subtitle
    {
        get => (string)GetValue(SubtitleProperty);
        set => SetValue(SubtitleProperty, value);
    }

    public View DetailContent
    {
        get => (View)GetValue(DetailContentProperty);
        set => SetValue(DetailContentProperty, value);
    }

    private void UpdateBadge()
    {
        title.Text = IsValid ? ValidTitle : InvalidTitle;
        // The valid state uses the ProductsPrimaryCarCare brand colour and the invalid state uses
        // SemanticError, the same key ErrorMessage uses for its text.
        badge.BackgroundColor = PrimaryButton.BrandColour(IsValid ? "ProductsPrimaryCarCare" : "SemanticError");
    }
}
