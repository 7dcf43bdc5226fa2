/*
 * Defines a reusable MAUI card view whose content and appearance come from nine bindable
 * properties: a title, subcopy text, a NamedCommand, and variant values for the tool, icon, icon
 * shape, card and button. Each value lives in the bindable-property store, so a page can set it
 * directly or bind it. The typed CLR properties read and write that store, and the constructor
 * builds the view's markup before any value is used.
 */
using CommunityToolkit.Maui.Converters;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.UIComponents.Core;
using ZenvaRen.Mobile.UIComponents.Icons;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class ToolCTACard : ContentView
{

    /// <summary>
    /// Each registration uses a name string that must match its CLR wrapper so XAML bindings
    /// resolve. OneWay mode means a binding pushes values from the source into the card and never
    /// writes back. ToolVariant starts at Unset until a caller assigns one.
    /// </summary>
    public static readonly BindableProperty ToolVariantProperty = BindableProperty.Create(
        "ToolVariant",
        typeof(ToolVariants),
        typeof(ToolCTACard),
        ToolVariants.Unset,
        BindingMode.OneWay);

    public static readonly BindableProperty ToolIconVariantProperty = BindableProperty.Create(
        "ToolIconVariant",
        typeof(ToolIconVariants),
        typeof(ToolCTACard),
        ToolIconVariants.Black,
        BindingMode.OneWay);

    public static readonly BindableProperty TitleProperty = BindableProperty.Create(
        "Title",
        typeof(string),
        typeof(ToolCTACard),
        null,
        BindingMode.OneWay);

    public static readonly BindableProperty SubcopyProperty = BindableProperty.Create(
        "Subcopy",
        typeof(string),
        typeof(ToolCTACard),
        null,
        BindingMode.OneWay);

    /// <summary>
    /// Stores a NamedCommand supplied by the consumer; it defaults to null, so a card with no
    /// binding or assignment holds no command.
    /// </summary>
    public static readonly BindableProperty CTACommandProperty = BindableProperty.Create(
        "CTACommand",
        typeof(NamedCommand),
        typeof(ToolCTACard),
        null,
        BindingMode.OneWay);

    public static readonly BindableProperty ToolCTACardVariantProperty = BindableProperty.Create(
        "ToolCTACardVariant",
        typeof(ToolCtaCardVariants),
        typeof(ToolCTACard),
        ToolCtaCardVariants.Primary,
        BindingMode.OneWay);

    public static readonly BindableProperty ToolIconShapeProperty = BindableProperty.Create(
        "ToolIconShape",
        typeof(BaseIconShapeVariants),
        typeof(ToolCTACard),
        null,
        BindingMode.OneWay);

    public static readonly BindableProperty ButtonVariantProperty = BindableProperty.Create(
        "ButtonVariant",
        typeof(ButtonVariants),
        typeof(ToolCTACard),
        ButtonVariants.Secondary,
        BindingMode.OneWay);

    /// <summary>
    /// Defaults to false, so the subcopy is not marked as primary text unless a caller sets it.
    /// </summary>
    public static readonly BindableProperty SubcopyIsPrimaryTextProperty = BindableProperty.Create(
        "SubcopyIsPrimaryText",
        typeof(bool),
        typeof(ToolCTACard),
        false,
        BindingMode.OneWay);

    public ToolCTACard()
    {
        // InitializeComponent builds the child elements declared in this partial class's XAML;
        // code that reaches those children must run after this call.
        InitializeComponent();
    }

    /// <summary>
    /// These accessors only forward to GetValue and SetValue. Bindings and styles call SetValue on
    /// the bindable property directly and skip the wrapper, so logic added inside a setter would
    /// not run for bound values.
    /// </summary>
    public ToolVariants ToolVariant
    {
        get
        {
            return (ToolVariants)GetValue(ToolVariantProperty);
        }
        set
        {
            SetValue(ToolVariantProperty, value);
        }
    }

    public ToolIconVariants ToolIconVariant
    {
        get
        {
            return (ToolIconVariants)GetValue(ToolIconVariantProperty);
        }
        set
        {
            SetValue(ToolIconVariantProperty, value);
        }
    }

    public string Title
    {
        get
        {
            return (string)GetValue(TitleProperty);
        }
        set
        {
            SetValue(TitleProperty, value);
        }
    }

    public string Subcopy
    {
        get
        {
            return (string)GetValue(SubcopyProperty);
        }
        set
        {
            SetValue(SubcopyProperty, value);
        }
    }

    public NamedCommand CTACommand
    {
        get
        {
            return (NamedCommand)GetValue(CTACommandProperty);
        }
        set
        {
            SetValue(CTACommandProperty, value);
        }
    }

    public ToolCtaCardVariants ToolCTACardVariant
    {
        get
        {
            return (ToolCtaCardVariants)GetValue(ToolCTACardVariantProperty);
        }
        set
        {
            SetValue(ToolCTACardVariantProperty, value);
        }
    }

    public BaseIconShapeVariants ToolIconShape
    {
        get
        {
            return (BaseIconShapeVariants)GetValue(ToolIconShapeProperty);
        }
        set
        {
            SetValue(ToolIconShapeProperty, value);
        }
    }

    public ButtonVariants ButtonVariant
    {
        get
        {
            return (ButtonVariants)GetValue(ButtonVariantProperty);
        }
        set
        {
            SetValue(ButtonVariantProperty, value);
        }
    }

    public bool SubcopyIsPrimaryText
    {
        get
        {
            // Returns false, the registered default, until a caller or binding sets the value.
            return (bool)GetValue(SubcopyIsPrimaryTextProperty);
        }
        set
        {
            SetValue(SubcopyIsPrimaryTextProperty, value);
        }
    }
}
