/*
 * Converter that displays an enum value through its GetDescription extension; any other value
 * falls back to its ToString text, and null stays null.
 */
using System;
using System.Globalization;
using ZenvaRen.Core;
using ZenvaRen.Core.Extensions;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Converters
{
	public class EnumDescriptionConverter : IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is Enum val)
			{
				return val.GetDescription ();
			}
			return value == null ? null : value.ToString();
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException ();
		}
	}
}
