/*
 * Converter that shows a DateTime as the countdown text from GetDateCountdownLeftString,
 * optionally placed into a format string passed as the parameter; values that are not a DateTime
 * give null.
 */
using System;
using System.Globalization;
using ZenvaRen.Core;
using ZenvaRen.Core.Extensions;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Converters
{

	public class DateToDueInStringConverter : IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is DateTime)
			{
				var dt =  (DateTime)value;
				var format = parameter as string;
				if (string.IsNullOrEmpty(format))
				{
					return dt.GetDateCountdownLeftString();
				}
				try
				{
					// The countdown text is argument {0}, e.g. "Due in {0}"; a malformed format
					// throws and the raw DateTime is returned instead.
					return string.Format(format, dt.GetDateCountdownLeftString());
				}
				catch (Exception)
				{
					return value;
				}
			}
			return null;
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException ();
		}
	}
}
