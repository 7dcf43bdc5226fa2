using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Converters
{
    /// <summary>
    /// A UTC date and time as the device's local time.
    /// </summary>
    public class UtcToLocalDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is DateTime utc ? DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToLocalTime() : value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
