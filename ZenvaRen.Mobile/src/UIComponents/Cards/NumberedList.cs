/*
 * Lays out one numbered step as a two-column grid. A NumberIcon bound to StepNumber sits in the
 * auto-sized first column, and a label bound to StepText fills the rest.
 */
using ZenvaRen.Mobile.UIComponents.Icons;

namespace ZenvaRen.Mobile.UIComponents.Cards;

/// <summary>
/// One step of a numbered list: the step's number, then its text.
/// </summary>
public class NumberedList : ContentView
{
    public static readonly BindableProperty StepNumberProperty =
        BindableProperty.Create(nameof(StepNumber), typeof(int), typeof(NumberedList));

    public static readonly BindableProperty StepTextProperty =
        BindableProperty.Create(nameof(StepText), typeof(string), typeof(NumberedList));

    public NumberedList()
    {
        // Start alignment keeps the number level with the first line when the text wraps onto
        // several lines.
        var number = new NumberIcon { VerticalOptions = LayoutOptions.Start };
        number.SetBinding(NumberIcon.NumberProperty, new Binding(nameof(StepNumber), source: this));
        var text = new Label { StyleClass = ["MobileDefaultRegular"] };
        text.SetBinding(Label.TextProperty, new Binding(nameof(StepText), source: this));
        // The number takes column 0 by default, while the text is added to column 1, the star
        // column that takes the remaining width.
        var row = new Grid { ColumnDefinitions = [new(GridLength.Auto), new(GridLength.Star)], ColumnSpacing = 16, Children = { number } };
        row.Add(text, 1);
        Content = row;
    }

    public int StepNumber
    {
        get => (int)GetValue(StepNumberProperty);
        set => SetValue(StepNumberProperty, value);
    }

    public string StepText
    {
        get => (string)GetValue(StepTextProperty);
        set => SetValue(StepTextProperty, value);
    }
}
