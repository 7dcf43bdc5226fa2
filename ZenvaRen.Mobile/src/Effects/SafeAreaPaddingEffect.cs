/*
 * Routing effect that carries an attached bindable property, ApplyIOSSafeAreaAsPadding, holding a
 * SafeAreaPadding value that defaults to None. Views set it through the static getter and setter
 * or from XAML. A change to the property runs the callback, which replaces this effect on the
 * view.
 */
using System.Runtime.CompilerServices;
using Microsoft.Maui.Devices.Sensors;

namespace ZenvaRen.Mobile.Effects;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

internal class SafeAreaPaddingEffect : RoutingEffect
{
    public SafeAreaPaddingEffect()
    {
    }
    

    /// <summary>
    /// The binding mode argument is passed by position as the property's default binding mode,
    /// one-way.
    /// </summary>
    public static readonly BindableProperty ApplyIOSSafeAreaAsPaddingProperty = BindableProperty.CreateAttached(
            propertyName: "ApplyIOSSafeAreaAsPadding",
            returnType: typeof(SafeAreaPadding),
            declaringType: typeof(SafeAreaPaddingEffect),
            defaultValue: SafeAreaPadding.None,
            BindingMode.OneWay,
            propertyChanged: OnApplyIOSSafeAreaAsPaddingChanged
        );

        public static SafeAreaPadding GetApplyIOSSafeAreaAsPadding(BindableObject view)
        {
            return (SafeAreaPadding)view.GetValue(ApplyIOSSafeAreaAsPaddingProperty);
        }

        public static void SetApplyIOSSafeAreaAsPadding(BindableObject view, SafeAreaPadding value)
        {
            view.SetValue(ApplyIOSSafeAreaAsPaddingProperty, value);
        }
        

        /// <summary>
        /// Targets that are not a View are ignored. The first existing instance of this effect is
        /// removed before a new one is added, so the platform side is attached again and reads the
        /// current value. A new effect is added for every value, None included.
        /// </summary>
        static void OnApplyIOSSafeAreaAsPaddingChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not View view)
                return;

            if (view.Effects.OfType<SafeAreaPaddingEffect>().FirstOrDefault() is { } oldEffect)
            {
                view.Effects.Remove(oldEffect);
            }

            view.Effects.Add(new SafeAreaPaddingEffect()); // Add a new effect each time we apply to make sure padding gets updated
        }
}
