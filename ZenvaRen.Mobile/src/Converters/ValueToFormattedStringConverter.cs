using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Converters
{
    /// <summary>
    /// Readies a value for display: a missing value shows as "-", a format parameter is applied,
    /// amounts get two decimals and whole numbers thousands separators; anything else (dates, text)
    /// passes on to the binding's StringFormat unchanged.
    /// </summary>
    public class ValueToFormattedStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null or "")
            {
                return "-";
            }

            if (parameter is string format)
            {
                return string.Format(culture, format, value);
            }

            return value switch
            {
                double or float or decimal => System.Convert.ToDecimal(value).ToString("0.00", culture),
                int or long => ((IFormattable)value).ToString("N0", culture),
                _ => value
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
