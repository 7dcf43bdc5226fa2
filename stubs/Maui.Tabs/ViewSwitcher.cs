// Stand-in for the Sharpnado.Tabs.Maui package's ViewSwitcher (not served here): only the members
// the app uses. There is no animation.
namespace Sharpnado.Tabs;

/// <summary>
/// Shows only the child at SelectedIndex (two-way, -1 for none).
/// </summary>
public class ViewSwitcher : Grid
{
    public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
        nameof(SelectedIndex), typeof(int), typeof(ViewSwitcher), -1, BindingMode.TwoWay,
        propertyChanged: (bindable, _, _) => ((ViewSwitcher)bindable).UpdateVisibility());

    public int SelectedIndex
    {
        get => (int)GetValue(SelectedIndexProperty);
        set => SetValue(SelectedIndexProperty, value);
    }

    public bool Animate { get; set; }

    protected override void OnChildAdded(Element child)
    {
        base.OnChildAdded(child);
        UpdateVisibility();
    }

    private void UpdateVisibility()
    {
        for (var index = 0; index < Children.Count; index++)
        {
            ((VisualElement)Children[index]).IsVisible = index == SelectedIndex;
        }
    }
}
