// Stand-in for the Sharpnado.Tabs.Maui package's tab strip (not served here): only the members the
// app uses. Tabs are plain views; tapping one selects it.
using System.Collections.ObjectModel;
using System.Collections.Specialized;

[assembly: XmlnsDefinition("http://sharpnado.com", "Sharpnado.Tabs")]
[assembly: XmlnsDefinition("http://sharpnado.com", "Sharpnado.Tabs.Effects")]

namespace Sharpnado.Tabs;

public enum TabType
{
    Fixed,
    Scrollable,
}

/// <summary>
/// A row of tabs. SelectedIndex (two-way, -1 for none) marks the tab at that index as selected,
/// and tapping a tab sets it. Scrollable tabs sit in a horizontal ScrollView, which is Content.
/// </summary>
[ContentProperty(nameof(Tabs))]
public class TabHostView : ContentView
{
    public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
        nameof(SelectedIndex), typeof(int), typeof(TabHostView), -1, BindingMode.TwoWay,
        propertyChanged: (bindable, _, _) => ((TabHostView)bindable).UpdateSelection());

    private readonly HorizontalStackLayout tabsLayout = new();

    private TabType tabType;

    public TabHostView()
    {
        Content = tabsLayout;
        Tabs.CollectionChanged += OnTabsChanged;
    }

    public ObservableCollection<TabItem> Tabs { get; } = new();

    public int SelectedIndex
    {
        get => (int)GetValue(SelectedIndexProperty);
        set => SetValue(SelectedIndexProperty, value);
    }

    public TabType TabType
    {
        get => tabType;
        set
        {
            tabType = value;
            if (Content is ScrollView scrollView)
            {
                scrollView.Content = null;
            }

            Content = null;
            Content = value == TabType.Scrollable
                ? new ScrollView { Orientation = ScrollOrientation.Horizontal, Content = tabsLayout }
                : tabsLayout;
        }
    }

    // The app only adds tabs.
    private void OnTabsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (TabItem tab in e.NewItems ?? Array.Empty<TabItem>())
        {
            tab.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectedIndex = Tabs.IndexOf(tab)) });
            tabsLayout.Add(tab);
        }

        UpdateSelection();
    }

    private void UpdateSelection()
    {
        for (var index = 0; index < Tabs.Count; index++)
        {
            Tabs[index].IsSelected = index == SelectedIndex;
        }
    }
}
