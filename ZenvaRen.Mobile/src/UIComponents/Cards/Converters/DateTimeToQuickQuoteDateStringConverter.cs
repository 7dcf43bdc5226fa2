using System.Globalization;
using ZenvaRen.Core;

namespace ZenvaRen.Mobile.UIComponents.Cards.Converters;

/// <summary>
/// A saved quote's UTC creation time as the local date after the "Date created" caption, e.g.
/// " 01/02/2024"; a value that is not a date gives an empty string.
/// </summary>
public class DateTimeToQuickQuoteDateStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is DateTime date ? " " + string.Format(Strings.DatePlaceholder, date.ToLocalTime()) : string.Empty;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
