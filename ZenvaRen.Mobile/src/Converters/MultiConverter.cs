/*
 * Converter that is itself a list of converters and runs them in list order, feeding each one's
 * output into the next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Converters
{
    public class MultiConverter : List<IValueConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (parameter is not IList<MultiConverterParameter> parameters)
                return this.Aggregate(value, (current, converter) => converter.Convert(current, targetType, parameter, culture));

            // Each converter gets the Value of the first entry whose ConverterType exactly equals
            // its runtime type, or null if no entry matches. An empty list returns the input
            // unchanged.
            return this.Aggregate(value, (current, converter) => converter.Convert(current, targetType, parameters.FirstOrDefault(x => x.ConverterType == converter.GetType())?.Value, culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
