/*
 * Keeps the label text in step with IsExpanded through the property's change callback, while a tap
 * on the label toggles IsExpanded. With a two-way binding, the new state also flows back to the
 * source.
 */
namespace ZenvaRen.Mobile.UIComponents.Selection;

/// <summary>
/// A link that flips IsExpanded, reading "Show more" while collapsed and "Show less" while
/// expanded.
/// </summary>
public class ShowMoreOrLess : ContentView
{
    public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(
        nameof(IsExpanded), typeof(bool), typeof(ShowMoreOrLess), false, BindingMode.TwoWay,
        propertyChanged: (bindable, _, expanded) => ((ShowMoreOrLess)bindable).link.Text = (bool)expanded ? "Show less" : "Show more");

    /// <summary>
    /// The label starts as "Show more" because the change callback does not run for the default
    /// value of false.
    /// </summary>
    private readonly Label link = new() { Text = "Show more", StyleClass = ["MobileDefaultSemiboldUnderline"] };

    public ShowMoreOrLess()
    {
        link.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsExpanded = !IsExpanded) });
        Content = link;
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }
}
