/*
 * Registers two bindable properties on SystemIcon, an icon variant and an image variant, each
 * defaulting to null, so they can be set through bindings and styles.
 */
using ZenvaRen.Core.Models;
using ZenvaRen.Mobile.UIComponents.Core;

namespace ZenvaRen.Mobile.UIComponents.Icons;

public partial class SystemIcon : BaseIcon
{
    //
    // Property variables
    //

    //
    // Bindable Properties
    //

    public static readonly BindableProperty IconVariantProperty = BindableProperty.Create(
        propertyName: nameof(IconVariant),
        returnType: typeof(SystemIconVariant),
        declaringType: typeof(SystemIcon),
        defaultValue: null);

    /// <summary>
    /// No propertyChanged callback is passed to Create, so setting ImageVariant runs no extra
    /// handling from this registration; nameof keeps the registered name matching the ImageVariant
    /// property.
    /// </summary>
    public static readonly BindableProperty ImageVariantProperty = BindableProperty.Create(
        propertyName: nameof(ImageVariant),
        returnType: typeof(IconImageVariant),
        declaringType: typeof(SystemIcon),
        defaultValue: null);
}
