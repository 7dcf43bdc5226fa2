/*
 * Declares an icon control deriving from BaseIcon that exposes its variant, tool kind and shape as
 * bindable properties with defaults, so XAML can set or bind them. The constructor then loads the
 * matching XAML markup.
 */
using ZenvaRen.Core.Models;
using ZenvaRen.Mobile.UIComponents.Core;
using Microsoft.Maui.Controls.Shapes;

namespace ZenvaRen.Mobile.UIComponents.Icons;

public partial class ToolIcon : BaseIcon
{
    #region Bindable Properties
    /// <summary>
    /// Registered with CreateAttached, unlike ToolShapeProperty; while nothing sets or binds it,
    /// the getter returns Primary.
    /// </summary>
    public static readonly BindableProperty ToolIconVariantProperty =
       BindableProperty.CreateAttached(nameof(ToolIconVariant), typeof(ToolIconVariants), typeof(ToolIcon), defaultValue: ToolIconVariants.Primary);

    public ToolIconVariants ToolIconVariant
    {
        get => (ToolIconVariants)GetValue(ToolIconVariantProperty);
        set => SetValue(ToolIconVariantProperty, value);
    }

    /// <summary>
    /// Also registered as attached; reads return Custom until a value is set or bound.
    /// </summary>
    public static readonly BindableProperty ToolVariantProperty =
       BindableProperty.CreateAttached(nameof(ToolVariant), typeof(ToolVariants), typeof(ToolIcon), defaultValue: ToolVariants.Custom);

    public ToolVariants ToolVariant
    {
        get => (ToolVariants)GetValue(ToolVariantProperty);
        set => SetValue(ToolVariantProperty, value);
    }

    /// <summary>
    /// Ordinary bindable property whose default is Round.
    /// </summary>
    public static readonly BindableProperty ToolShapeProperty =
        BindableProperty.Create(nameof(ToolShape), typeof(BaseIconShapeVariants), typeof(ToolIcon), defaultValue: Core.BaseIconShapeVariants.Round);

    public BaseIconShapeVariants ToolShape
    {
        get => (BaseIconShapeVariants)GetValue(ToolShapeProperty);
        set => SetValue(ToolShapeProperty, value);
    }
    #endregion

    public ToolIcon()
    {
        // Loads the XAML half of this partial class into the control.
        InitializeComponent();
    }
}
