/*
 * XAML markup extension that picks a button's image position and spacing for the running platform
 * and turns them into a ButtonContentLayout through the framework's own type converter. Android
 * reads the Android pair of properties; every other platform, not only iOS, reads the iOS pair.
 */
using System;
using Microsoft.Maui.Controls;
using static Microsoft.Maui.Controls.Button;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;

namespace ZenvaRen.Mobile.Converters;

[ContentProperty("ContentLayout")]
public class ContentLayoutExtension : IMarkupExtension
{
    public ButtonContentLayout.ImagePosition AndroidPosition { get; set; }
    public double AndroidSpacing { get; set; }
    public ButtonContentLayout.ImagePosition iOSPosition { get; set; }
    public double iOSSpacing { get; set; }
    public object ProvideValue(IServiceProvider serviceProvider)
    {
        var position = default(ButtonContentLayout.ImagePosition);
        var spacing = 10d;
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            position = AndroidPosition;
            spacing = AndroidSpacing;
        }
        else
        {
            position = iOSPosition;
            spacing = iOSSpacing;
        }
        var converter = new ButtonContentTypeConverter();
        // Builds the "Position,Spacing" text the converter parses, e.g. Top and 8.5 give
        // "Top,8.5"; invariant culture keeps a decimal point where some cultures would write a
        // comma.
        return converter.ConvertFromInvariantString($"{position.ToString()},{spacing.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
    }
}
