// Stand-in for the Sharpnado.Tabs.Maui package's tab items (not served here): only the bindable
// properties the app sets. A text tab shows its label in a plain Label.
namespace Sharpnado.Tabs;

/// <summary>
/// Keeps the bindable properties the app sets, but only the label text, size and font reach a plain
/// Label; IsSelected and the colours change nothing drawn, where Sharpnado colours the selected
/// tab.
/// </summary>
public abstract class TabItem : ContentView
{
    public static readonly BindableProperty IsSelectedProperty =
        BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(TabItem), false);

    public static readonly BindableProperty SelectedTabColorProperty =
        BindableProperty.Create(nameof(SelectedTabColor), typeof(Color), typeof(TabItem));

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public Color SelectedTabColor
    {
        get => (Color)GetValue(SelectedTabColorProperty);
        set => SetValue(SelectedTabColorProperty, value);
    }
}

public abstract class TabTextItem : TabItem
{
    public static readonly BindableProperty LabelProperty =
        BindableProperty.Create(nameof(Label), typeof(string), typeof(TabTextItem));

    public static readonly BindableProperty LabelSizeProperty =
        BindableProperty.Create(nameof(LabelSize), typeof(double), typeof(TabTextItem), 14d);

    public static readonly BindableProperty FontFamilyProperty =
        BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(TabTextItem));

    public static readonly BindableProperty UnselectedLabelColorProperty =
        BindableProperty.Create(nameof(UnselectedLabelColor), typeof(Color), typeof(TabTextItem));

    protected TabTextItem()
    {
        var label = new Microsoft.Maui.Controls.Label();
        label.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, new Binding(nameof(Label), source: this));
        label.SetBinding(Microsoft.Maui.Controls.Label.FontSizeProperty, new Binding(nameof(LabelSize), source: this));
        label.SetBinding(Microsoft.Maui.Controls.Label.FontFamilyProperty, new Binding(nameof(FontFamily), source: this));
        Content = label;
    }

    public string Label
    {
        get => (string)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    public double LabelSize
    {
        get => (double)GetValue(LabelSizeProperty);
        set => SetValue(LabelSizeProperty, value);
    }

    public string FontFamily
    {
        get => (string)GetValue(FontFamilyProperty);
        set => SetValue(FontFamilyProperty, value);
    }

    public Color UnselectedLabelColor
    {
        get => (Color)GetValue(UnselectedLabelColorProperty);
        set => SetValue(UnselectedLabelColorProperty, value);
    }
}

public abstract class UnderlinedTabItemBase : TabTextItem
{
    public static readonly BindableProperty UnderlineAllTabProperty =
        BindableProperty.Create(nameof(UnderlineAllTab), typeof(bool), typeof(UnderlinedTabItemBase), true);

    public static readonly BindableProperty UnderlineHeightProperty =
        BindableProperty.Create(nameof(UnderlineHeight), typeof(double), typeof(UnderlinedTabItemBase), 3d);

    public bool UnderlineAllTab
    {
        get => (bool)GetValue(UnderlineAllTabProperty);
        set => SetValue(UnderlineAllTabProperty, value);
    }

    public double UnderlineHeight
    {
        get => (double)GetValue(UnderlineHeightProperty);
        set => SetValue(UnderlineHeightProperty, value);
    }
}

/// <summary>
/// Draws no underline, unlike Sharpnado's underlined tab; UnderlineAllTab and UnderlineHeight are
/// only stored.
/// </summary>
public class UnderlinedTabItem : UnderlinedTabItemBase
{
}
