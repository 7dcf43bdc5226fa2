using System;
using System.Globalization;
using ZenvaRen.Core;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Converters
{
    /// <summary>
    /// A date as the whole days until it, e.g. "Due in 12 days"; a past date gives 0 days and a
    /// value that is not a date gives null.
    /// </summary>
    public class DateToDueDaysConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not DateTime date)
            {
                return null;
            }

            var days = Math.Max(0, (date.Date - DateTime.Today).Days);
            return string.Format(Strings.ViewReminderDueDateTimePeriodFormat, days == 1 ? "1 day" : $"{days} days");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
