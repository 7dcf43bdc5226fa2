/*
 * Defines a card view whose text, cost, two quote commands and two flags are held as bindable
 * properties, so a page can bind them and the view's markup can read them. Each property only
 * reads or writes its BindableProperty through GetValue and SetValue, and SetValue raises the
 * change notification that bindings need. No other logic runs beyond the constructor.
 */
using ZenvaRen.Core.ViewModels;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class RunningCostInsuranceItem : ContentView
{
    public RunningCostInsuranceItem()
    {
        // Builds the element tree from the companion markup; it must run before the view is used,
        // or the named elements from the markup stay unset.
        InitializeComponent();
    }

    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    /// <summary>
    /// Registered through CreateAttached with this class as declaring type; the empty-string
    /// default gives bindings "" rather than null before a value arrives.
    /// </summary>
    public static readonly BindableProperty TitleProperty =
    BindableProperty.CreateAttached(nameof(Title), typeof(string), typeof(RunningCostInsuranceItem), string.Empty);


    public string DescriptionPrelude { get => (string)GetValue(DescriptionPreludeProperty); set => SetValue(DescriptionPreludeProperty, value); }
    public static readonly BindableProperty DescriptionPreludeProperty =
    BindableProperty.CreateAttached(nameof(DescriptionPrelude), typeof(string), typeof(RunningCostInsuranceItem), string.Empty);

    public string Description { get => (string)GetValue(DescriptionProperty); set => SetValue(DescriptionProperty, value); }
    public static readonly BindableProperty DescriptionProperty =
    BindableProperty.CreateAttached(nameof(Description), typeof(string), typeof(RunningCostInsuranceItem), string.Empty);

    public NamedCommand GetFullQuoteCommand { get => (NamedCommand)GetValue(GetFullQuoteCommandProperty); set => SetValue(GetFullQuoteCommandProperty, value); }
    /// <summary>
    /// Defaults to null, so nothing is bound to execute until a command is supplied.
    /// </summary>
    public static readonly BindableProperty GetFullQuoteCommandProperty =
    BindableProperty.CreateAttached(nameof(GetFullQuoteCommand), typeof(NamedCommand), typeof(RunningCostInsuranceItem), null);

    public NamedCommand GetQuickQuoteCommand { get => (NamedCommand)GetValue(GetQuickQuoteCommandProperty); set => SetValue(GetQuickQuoteCommandProperty, value); }
    public static readonly BindableProperty GetQuickQuoteCommandProperty =
    BindableProperty.CreateAttached(nameof(GetQuickQuoteCommand), typeof(NamedCommand), typeof(RunningCostInsuranceItem), null);

    public double Cost { get => (double)GetValue(CostProperty); set => SetValue(CostProperty, value); }
    /// <summary>
    /// The default is written as 0.0 because it must match the double return type; an int literal
    /// would be rejected when the property is created.
    /// </summary>
    public static readonly BindableProperty CostProperty =
    BindableProperty.CreateAttached(nameof(Cost), typeof(double), typeof(RunningCostInsuranceItem), 0.0);

    public bool IsExpanded { get => (bool)GetValue(IsExpandedProperty); set => SetValue(IsExpandedProperty, value); }
    /// <summary>
    /// Both flags start false until set or bound.
    /// </summary>
    public static readonly BindableProperty IsExpandedProperty =
    BindableProperty.CreateAttached(nameof(IsExpanded), typeof(bool), typeof(RunningCostInsuranceItem), false);

    public bool IsToggled { get => (bool)GetValue(IsToggledProperty); set => SetValue(IsToggledProperty, value); }
    public static readonly BindableProperty IsToggledProperty =
    BindableProperty.CreateAttached(nameof(IsToggled), typeof(bool), typeof(RunningCostInsuranceItem), false);
}
