/*
 * Puts a Toggle and a caption label in a padded vertical stack and binds both to the card's own
 * properties. A page sets Title, Subtitle and IsToggled on the card, never on its children.
 */
using ZenvaRen.Mobile.UIComponents.Selection;

namespace ZenvaRen.Mobile.UIComponents.Cards;

/// <summary>
/// A titled on/off switch with an explanation below it.
/// </summary>
public class ToggleCard : ContentView
{
    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(ToggleCard));

    public static readonly BindableProperty SubtitleProperty =
        BindableProperty.Create(nameof(Subtitle), typeof(string), typeof(ToggleCard));

    /// <summary>
    /// IsToggled binds TwoWay by default, so a binding placed on the card without a mode still
    /// receives the flips the user makes on the inner switch.
    /// </summary>
    public static readonly BindableProperty IsToggledProperty =
        BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(ToggleCard), false, BindingMode.TwoWay);

    public ToggleCard()
    {
        var toggle = new Toggle();
        toggle.SetBinding(Toggle.TitleProperty, new Binding(nameof(Title), source: this));
        // The inner binding is TwoWay as well. Together with the card's default mode, it chains
        // the switch's state through the card back to the page's source.
        toggle.SetBinding(Toggle.IsToggledProperty, new Binding(nameof(IsToggled), source: this, mode: BindingMode.TwoWay));
        var subtitle = new Label { StyleClass = ["MobileSmallRegular"] };
        subtitle.SetBinding(Label.TextProperty, new Binding(nameof(Subtitle), source: this));
        Content = new VerticalStackLayout { Spacing = 8, Padding = 16, Children = { toggle, subtitle } };
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string Subtitle
    {
        get => (string)GetValue(SubtitleProperty);
        set => SetValue(SubtitleProperty, value);
    }

    public bool IsToggled
    {
        get => (bool)GetValue(IsToggledProperty);
        set => SetValue(IsToggledProperty, value);
    }
}
