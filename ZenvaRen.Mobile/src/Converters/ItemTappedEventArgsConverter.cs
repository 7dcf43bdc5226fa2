/*
 * Converter that unwraps an ItemTappedEventArgs to its Item, so the binding receives the tapped
 * object. Any other value, null included, throws ArgumentException rather than passing through.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Converters
{
	public class ItemTappedEventArgsConverter : IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			var e = value as ItemTappedEventArgs;

			if (!(value is ItemTappedEventArgs))
			{
				throw new ArgumentException ("Expected TappedEventArgs as value", nameof(value));
			}
			return e.Item;
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException ();
		}
	}
}
