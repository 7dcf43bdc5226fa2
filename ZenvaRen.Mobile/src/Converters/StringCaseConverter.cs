/*
 * Converter that upper- or lower-cases a string using a parameter that names a Case member,
 * matched case-insensitively, e.g. "lower"; values that are not strings pass through unchanged.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Converters
{
	public class StringCaseConverter : IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			var valueString = value as string;

			if (valueString == null || valueString == null)
			{
				return value;
			}

			// A missing or unparseable parameter leaves type at its default, Upper, so such
			// strings are upper-cased.
			Enum.TryParse ((string)parameter, true, out Case type);

			switch (type)
			{
				case Case.Upper: return valueString.ToUpper ();
				case Case.Lower: return valueString.ToLower ();
				default: return valueString;
			}
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException ();
		}

		public enum Case
		{
			Upper,
			Lower
		}
	}
}
