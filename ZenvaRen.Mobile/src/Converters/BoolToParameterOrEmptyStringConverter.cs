using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Converters
{
    /// <summary>
    /// True gives the converter parameter as text, anything else an empty string.
    /// </summary>
    public class BoolToParameterOrEmptyStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is true ? parameter?.ToString() : string.Empty;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
