using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Core.Extensions;

public static class ValueExtensions
{
    /// <summary>
    /// The time left until the date, e.g. "12 days" or "3 months"; a past date gives "0 days".
    /// </summary>
    public static string GetDateCountdownLeftString(this DateTime dateTime)
    {
        var days = Math.Max(0, (dateTime.Date - DateTime.Today).Days);
        return days >= 60 ? $"{days / 30} months" : days == 1 ? "1 day" : $"{days} days";
    }

    /// <summary>
    /// The value's [Description], or its name when it has none.
    /// </summary>
    public static string GetDescription(this Enum value)
        => value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description
            ?? value.ToString();

    /// <summary>
    /// Parses the name or number, ignoring case; throws when it names no value.
    /// </summary>
    public static T ToEnum<T>(this string value) where T : struct
        => (T)Enum.Parse(typeof(T), value, true);

    /// <summary>
    /// True for numbers and for text that reads as a number, e.g. "14" from XAML.
    /// </summary>
    public static bool IsNumeric(this object value)
        => double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture),
            NumberStyles.Float, CultureInfo.InvariantCulture, out _);

    public static IDictionary<string, object> GetDefaultTrackingProperties(this PolicyType policyType)
        => new Dictionary<string, object> { { TrackingEvents.GenericProperties.Product, policyType.ToString() } };
}
