/*
 * Converter that shows a quote's running-cost extra information. When the value is not an
 * IndicativePriceQuote, or UnableToGetPrice reports true, it shows the fixed
 * RunningCostsInsuranceExtraInformation string instead.
 */
using System;
using System.Globalization;
using ZenvaRen.Core;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.Models;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Converters
{
	public class IndicativePriceQuoteToRunningCostsExtraInformationConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var IndicativePriceQuote = value as IndicativePriceQuote;
			return IndicativePriceQuote != null && !IndicativePriceQuote.UnableToGetPrice() ?
				IndicativePriceQuote.RunningCostExtraInformation() : Strings.RunningCostsInsuranceExtraInformation;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
