/*
 * Converter that ignores the bound value and scales the size passed as the parameter to the
 * screen. It uses the average of width and height in device-independent units: 1.4 times at 850 or
 * more, unchanged from 605, 0.6 times at 480 or below, and 0.8 times otherwise.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace ZenvaRen.Mobile.Converters
{
	public class ResponsiveImageSizeConverter : IValueConverter
    {
        private const int LargeMinimum = 605;
        private const int ExtraLargeMinimum = 850;
        private const int SmallMaximum = 480;

        public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			{
				try
				{
					var minSize = System.Convert.ToDouble(parameter);

					var displayInfo    = DeviceDisplay.MainDisplayInfo;
					var screenWidth    = displayInfo.Width / displayInfo.Density;
					var screenHeight   = displayInfo.Height / displayInfo.Density;
					var averageDensity = (screenHeight + screenWidth) / 2;

					if (averageDensity >= ExtraLargeMinimum)
						return minSize * 1.4;

					if (averageDensity >= LargeMinimum)
						return minSize;

					if (averageDensity <= SmallMaximum)
						return minSize * 0.6;

					return minSize * 0.8;
				}
				catch (Exception)
				{
					return parameter;
				}
			}
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException ();
		}
	}
}
