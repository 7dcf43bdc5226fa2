/*
 * A reusable card view for a running-cost entry that exposes a title, description prelude and
 * description, a named command, a cost, and expanded and toggled flags as bindable properties.
 * Each property is registered with a default binding mode of TwoWay, so a binding that gives no
 * mode also writes values set on the card back to its source. The constructor builds the view from
 * its markup.
 */
using ZenvaRen.Core.ViewModels;
using Microsoft.Maui.Controls;
using System.ComponentModel;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class RunningCostItem : ContentView
{
    /// <summary>
    /// The empty-string default means Title reads as "" rather than null until something sets it.
    /// </summary>
    public static readonly BindableProperty TitleProperty =
        BindableProperty.CreateAttached(nameof(Title), typeof(string), typeof(RunningCostItem), string.Empty, BindingMode.TwoWay, propertyChanged: null);

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    /// <summary>
    /// The default is an empty string, so an unset prelude reads as "".
    /// </summary>
    public static readonly BindableProperty DescriptionPreludeProperty =
        BindableProperty.CreateAttached(nameof(DescriptionPrelude), typeof(string), typeof(RunningCostItem), string.Empty, BindingMode.TwoWay, propertyChanged: null);

    public string DescriptionPrelude
    {
        get => (string)GetValue(DescriptionPreludeProperty);
        set => SetValue(DescriptionPreludeProperty, value);
    }
    public static readonly BindableProperty DescriptionProperty =
        BindableProperty.CreateAttached(nameof(Description), typeof(string), typeof(RunningCostItem), string.Empty, BindingMode.TwoWay, propertyChanged: null);

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    /// <summary>
    /// Defaults to default(NamedCommand), so the card holds no command until one is bound or set.
    /// </summary>
    public static readonly BindableProperty CallToActionNamedCommandProperty =
        BindableProperty.CreateAttached(nameof(CallToActionNamedCommand), typeof(NamedCommand), typeof(RunningCostItem), default(NamedCommand), BindingMode.TwoWay, propertyChanged: null);

    public NamedCommand CallToActionNamedCommand
    {
        get => (NamedCommand)GetValue(CallToActionNamedCommandProperty);
        set => SetValue(CallToActionNamedCommandProperty, value);
    }

    /// <summary>
    /// Cost starts at 0.0, and the getter unboxes the stored value as a double.
    /// </summary>
    public static readonly BindableProperty CostProperty =
        BindableProperty.CreateAttached(nameof(Cost), typeof(double), typeof(RunningCostItem), default(double), BindingMode.TwoWay);

    public double Cost
    {
        get => (double)GetValue(CostProperty);
        set => SetValue(CostProperty, value);
    }

    /// <summary>
    /// Defaults to false; because the mode is TwoWay, a change made on the card flows back to a
    /// bound source.
    /// </summary>
    public static readonly BindableProperty IsExpandedProperty =
        BindableProperty.CreateAttached(nameof(IsExpanded), typeof(bool), typeof(RunningCostItem), default(bool), BindingMode.TwoWay);

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    public static readonly BindableProperty IsToggledProperty =
        BindableProperty.CreateAttached(nameof(IsToggled), typeof(bool), typeof(RunningCostItem), default(bool), BindingMode.TwoWay);

    public bool IsToggled
    {
        get => (bool)GetValue(IsToggledProperty);
        set => SetValue(IsToggledProperty, value);
    }

    /// <summary>
    /// InitializeComponent has to run here so the elements declared in the markup exist.
    /// </summary>
    public RunningCostItem()
    {
        InitializeComponent();
    }
}
