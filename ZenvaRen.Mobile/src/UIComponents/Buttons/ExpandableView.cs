/*
 * A header grid holds the Title label and a sign label, and tapping anywhere on the header flips
 * IsExpanded. The body ContentView shows ExpandedContent and is visible only while IsExpanded is
 * true. IsExpanded's change callback keeps the sign at "-" while expanded and "+" while collapsed.
 */
namespace ZenvaRen.Mobile.UIComponents.Buttons;

/// <summary>
/// A tappable title with a plus/minus sign that shows or hides ExpandedContent below it.
/// </summary>
public class ExpandableView : ContentView
{
    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(ExpandableView));

    public static readonly BindableProperty ExpandedContentProperty =
        BindableProperty.Create(nameof(ExpandedContent), typeof(View), typeof(ExpandableView));

    /// <summary>
    /// The callback runs only when the value changes, so it never runs for the default false; that
    /// is why the sign field starts as "+". Setting IsExpanded to true writes "-", and setting it
    /// back writes "+".
    /// </summary>
    public static readonly BindableProperty IsExpandedProperty =
        BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(ExpandableView), false, BindingMode.TwoWay,
            propertyChanged: (bindable, _, expanded) => ((ExpandableView)bindable).sign.Text = (bool)expanded ? "-" : "+");

    private readonly Label sign = new() { Text = "+", StyleClass = ["MobileDefaultSemibold"], HorizontalOptions = LayoutOptions.End };

    public ExpandableView()
    {
        var title = new Label { StyleClass = ["MobileDefaultSemibold"] };
        title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        // Title fills the star column, and the sign goes into the auto-sized column 1, aligned to
        // the end.
        var header = new Grid { ColumnDefinitions = [new(GridLength.Star), new(GridLength.Auto)], Children = { title } };
        header.Add(sign, 1);
        // The recognizer is on the whole grid, so tapping the sign or empty header space toggles
        // too, not only the title.
        header.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsExpanded = !IsExpanded) });

        var body = new ContentView();
        body.SetBinding(ContentProperty, new Binding(nameof(ExpandedContent), source: this));
        // The body stays in the layout while collapsed and is only hidden, so ExpandedContent
        // keeps its state between toggles.
        body.SetBinding(IsVisibleProperty, new Binding(nameof(IsExpanded), source: this));

        Content = new VerticalStackLayout { Spacing = 8, Children = { header, body } };
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public View ExpandedContent
    {
        get => (View)GetValue(ExpandedContentProperty);
        set => SetValue(ExpandedContentProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }
}
