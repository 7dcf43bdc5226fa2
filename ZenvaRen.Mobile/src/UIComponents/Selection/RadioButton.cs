/*
 * Draws a 24-unit black ring with a 12-unit dot inside it. The dot's visibility and the Selected
 * event are both driven from the IsSelected property's change callback. A tap only ever sets
 * IsSelected to true; clearing it, for example when a sibling is picked, is left to code or to a
 * two-way binding.
 */
using Microsoft.Maui.Controls.Shapes;

namespace ZenvaRen.Mobile.UIComponents.Selection;

/// <summary>
/// A round radio button: a ring that fills with SelectedColor while selected. Tapping selects it;
/// Selected is raised whenever it becomes selected, by a tap or by code.
/// </summary>
public class RadioButton : ContentView
{
    /// <summary>
    /// The callback runs only when the value actually changes, so tapping a button that is already
    /// selected neither redraws it nor raises Selected again.
    /// </summary>
    public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(
        nameof(IsSelected), typeof(bool), typeof(RadioButton), false, BindingMode.TwoWay,
        propertyChanged: (bindable, _, selected) => ((RadioButton)bindable).OnIsSelectedChanged((bool)selected));

    public static readonly BindableProperty SelectedColorProperty =
        BindableProperty.Create(nameof(SelectedColor), typeof(Color), typeof(RadioButton));

    /// <summary>
    /// The dot starts hidden to match IsSelected's default of false, since the change callback does
    /// not run for the default value.
    /// </summary>
    private readonly Border dot = new() { StrokeThickness = 0, StrokeShape = new Ellipse(), WidthRequest = 12, HeightRequest = 12, IsVisible = false };

    public RadioButton()
    {
        dot.SetBinding(BackgroundColorProperty, new Binding(nameof(SelectedColor), source: this));
        Content = new Border
        {
            StrokeShape = new Ellipse(),
            StrokeThickness = 2,
            Stroke = Colors.Black,
            WidthRequest = 24,
            HeightRequest = 24,
            Content = dot
        };
        GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsSelected = true) });
    }

    public event EventHandler<EventArgs> Selected;

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public Color SelectedColor
    {
        get => (Color)GetValue(SelectedColorProperty);
        set => SetValue(SelectedColorProperty, value);
    }

    private void OnIsSelectedChanged(bool selected)
    {
        dot.IsVisible = selected;
        if (selected)
        {
            Selected?.Invoke(this, EventArgs.Empty);
        }
    }
}
