using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Converters
{
    /// <summary>
    /// Whether a date is today or later; no date gives false.
    /// </summary>
    public class DateTimeToBoolIsTodayOrFutureConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is DateTime date && date.Date >= DateTime.Today;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
