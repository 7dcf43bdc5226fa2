/*
 * A reusable card view that exposes a title, subtitle, tool variant, icon variant and selection
 * command as bindable properties. Each CLR property only reads or writes its static
 * BindableProperty through GetValue and SetValue, so bindings and direct assignments share one
 * stored value.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using ZenvaRen.Core.Models;
using ZenvaRen.Mobile.Behaviors;
using ZenvaRen.Mobile.UIComponents.Icons;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class ToolCard : ContentView
{
    /// <summary>
    /// Registered with CreateAttached, so besides backing Title it can also be set as an attached
    /// property on other bindable objects; it defaults to an empty string.
    /// </summary>
    public static readonly BindableProperty TitleProperty = BindableProperty.CreateAttached(nameof(Title), typeof(string), typeof(ToolCard), string.Empty);

    public static readonly BindableProperty SelectedCommandProperty = BindableProperty.CreateAttached(nameof(SelectedCommand), typeof(ICommand), typeof(ToolCard), null);

    public static readonly BindableProperty ToolVariantProperty = BindableProperty.CreateAttached(nameof(ToolVariant), typeof(ToolVariants), typeof(ToolCard), null);

    public static readonly BindableProperty ToolIconVariantProperty = BindableProperty.CreateAttached(nameof(ToolIconVariant), typeof(ToolIconVariants), typeof(ToolCard), null);

    public static readonly BindableProperty SubtitleProperty = BindableProperty.CreateAttached(nameof(Subtitle), typeof(string), typeof(ToolCard), string.Empty);

    public ToolCard()
    {
        // Loads the paired XAML markup; the card's visual elements do not exist before this call.
        InitializeComponent();
    }
    
    // Convert the standard properties into bindables

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string Subtitle
    {
        get => (string)GetValue(SubtitleProperty);
        set => SetValue(SubtitleProperty, value);
    }

    public ToolVariants ToolVariant
    {
        get => (ToolVariants)GetValue(ToolVariantProperty);
        set => SetValue(ToolVariantProperty, value);
    }

    public ToolIconVariants ToolIconVariant
    {
        get => (ToolIconVariants)GetValue(ToolIconVariantProperty);
        set => SetValue(ToolIconVariantProperty, value);
    }

    /// <summary>
    /// Null by default, so no command exists until a parent binds or assigns one.
    /// </summary>
    public ICommand SelectedCommand
    {
        get => (ICommand)GetValue(SelectedCommandProperty);
        set => SetValue(SelectedCommandProperty, value);
    }
}
