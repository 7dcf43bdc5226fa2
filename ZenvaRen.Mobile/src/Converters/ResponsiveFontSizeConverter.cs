/*
 * Converter that scales a font size to the screen. The base size comes from a numeric converter
 * parameter. Without a parameter, it comes from the FontSize setter of a bound Style, searched up
 * the BasedOn chain and resolved through OnPlatform values when needed. The screen's width and
 * height in device-independent units are averaged; the size is kept on large screens and reduced
 * to 75% or 85% on smaller ones.
 */
using System;
using System.Globalization;
using System.Linq;
using ZenvaRen.Core;
using ZenvaRen.Core.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace ZenvaRen.Mobile.Converters
{
	public class ResponsiveFontSizeConverter : IValueConverter
    {
        /// <summary>
        /// Thresholds on the average of width and height: at or above 605 the size is unchanged, at
        /// or below 480 it is scaled by 0.75, and between the two it is scaled by 0.85.
        /// </summary>
        private const int LargeMinimum = 605;
        private const int SmallMaximum = 480;

        public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
            double? fontSizeValue = null;

            // A parameter takes precedence over the bound value, and it must be numeric or Convert
            // throws.
            if (parameter != null)
            {
                if (parameter.IsNumeric ())
                {
                    fontSizeValue = System.Convert.ToDouble (parameter);
                }
                else
                {
                    throw new Exception ("The converter's parameter must be a valid type for a FontSize property setter.");
                }
            }
            else
            {
                // When there is no parameter and the value is not a Style, fontSizeValue stays
                // null. Arithmetic on a null double? gives null, so the result is null too.
                if (value is Style currentStyle)
                {
                    // The nearest FontSize setter in the BasedOn chain wins. A chain that has no
                    // FontSize setter at all throws.
                    while (!fontSizeValue.HasValue && currentStyle != null)
                    {
                        var setterValue = currentStyle.Setters
                            .FirstOrDefault(s => s.Property.PropertyName == "FontSize")?.Value;

                        if (setterValue != null)
                        {
                            if (setterValue.IsNumeric())
                            {
                                fontSizeValue = System.Convert.ToDouble(setterValue);
                            }
                            else if (setterValue is OnPlatform<int> intOnPlatform)
                            {
                                fontSizeValue = GetFontSizeValueForOnPlatformSetter(intOnPlatform);
                            }
                            else if (setterValue is OnPlatform<double> doubleOnPlatform)
                            {
                                fontSizeValue = GetFontSizeValueForOnPlatformSetter(doubleOnPlatform);
                            }

                            // A setter value that cannot be resolved, such as an OnPlatform on a
                            // platform other than Android or iOS, ends the search with null
                            // instead of moving on to base styles.
                            if (!fontSizeValue.HasValue)
                                break;
                        }
                        else
                        {
                            if (currentStyle.BasedOn == null)
                            {
                                throw new Exception("You must use a style that has a FontSize setter.");
                            }

                            currentStyle = currentStyle.BasedOn;
                        }
                    }
                }
            }

            var displayInfo    = DeviceDisplay.MainDisplayInfo;
            // Pixels divided by density give device-independent units. E.g. 1080x2400 pixels at
            // density 3 give 360x800, averaging 580, which is the middle band, so a size of 16
            // becomes 13.6.
            var screenWidth    = displayInfo.Width  / displayInfo.Density;
            var screenHeight   = displayInfo.Height / displayInfo.Density;
            var averageDensity = (screenHeight + screenWidth) / 2;

            if (averageDensity >= LargeMinimum)
                return fontSizeValue;

            if (averageDensity <= SmallMaximum)
                return fontSizeValue * 0.75;

            return fontSizeValue * 0.85;
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException ();
		}

        /// <summary>
        /// Uses the first entry whose Platform list contains the running platform's name, or the default. Platforms
        /// other than Android and iOS give null.
        /// </summary>
        private double? GetFontSizeValueForOnPlatformSetter<T>(OnPlatform<T> onPlatform)
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
                return System.Convert.ToDouble(onPlatform.Platforms.FirstOrDefault(p => p.Platform.Contains("Android"))?.Value ?? onPlatform.Default);

            if (DeviceInfo.Platform == DevicePlatform.iOS)
                return System.Convert.ToDouble(onPlatform.Platforms.FirstOrDefault(p => p.Platform.Contains("iOS"))?.Value ?? onPlatform.Default);

            return null;
        }
    }
}
