/*
 * Builds its two labels in code and binds them to its own bindable properties. The title shows
 * Title. The description shows Description and is visible only while IsExpanded is true. Tapping
 * the title flips IsExpanded.
 */
namespace ZenvaRen.Mobile.UIComponents.Buttons;

/// <summary>
/// An underlined title that shows or hides the description below it when tapped.
/// </summary>
public class ExpandableLabel : ContentView
{
    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(ExpandableLabel));

    public static readonly BindableProperty DescriptionProperty =
        BindableProperty.Create(nameof(Description), typeof(string), typeof(ExpandableLabel));

    /// <summary>
    /// IsExpanded binds TwoWay by default, so the value set by a tap flows back to whatever is
    /// bound to it.
    /// </summary>
    public static readonly BindableProperty IsExpandedProperty =
        BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(ExpandableLabel), false, BindingMode.TwoWay);

    public ExpandableLabel()
    {
        var title = new Label { StyleClass = ["MobileSmallSemiboldUnderline"] };
        title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        // The tap writes through the IsExpanded setter, so it takes the same path as a value set
        // from outside.
        title.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsExpanded = !IsExpanded) });

        var description = new Label { StyleClass = ["MobileSmallRegular"] };
        description.SetBinding(Label.TextProperty, new Binding(nameof(Description), source: this));
        // Visibility follows IsExpanded directly. Because IsExpanded starts false, the description
        // stays hidden until the first tap.
        description.SetBinding(IsVisibleProperty, new Binding(nameof(IsExpanded), source: this));

        Content = new VerticalStackLayout { Spacing = 8, Children = { title, description } };
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }
}
