// Stand-in for the CommunityToolkit.Maui package's converters (not served here): only those the
// app declares, each doing the toolkit's conversion. The app has its own MultiConverter,
// ItemTappedEventArgsConverter and EnumDescriptionConverter, so they are not defined here.
using System.Collections;
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// A converter that only converts one way; binding back is not supported.
/// </summary>
public abstract class BaseConverterOneWay : IValueConverter
{
    public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        throw new NotSupportedException($"{GetType().Name} converts one way only.");
}

/// <summary>
/// Inverts a bool, both ways; anything that is not false (such as null) gives false.
/// </summary>
public class InvertedBoolConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is false;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value is false;
}

/// <summary>
/// True when the value equals the parameter (both null counts as equal).
/// </summary>
public class IsEqualConverter : BaseConverterOneWay
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Equals(value, parameter);
}

/// <summary>
/// True when the value does not equal the parameter.
/// </summary>
public class IsNotEqualConverter : BaseConverterOneWay
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !Equals(value, parameter);
}

public class IsNullConverter : BaseConverterOneWay
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is null;
}

public class IsNotNullConverter : BaseConverterOneWay
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is not null;
}

public class IsStringNotNullOrEmptyConverter : BaseConverterOneWay
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrEmpty(value as string);
}

public class IsStringNullOrEmptyConverter : BaseConverterOneWay
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => string.IsNullOrEmpty(value as string);
}

/// <summary>
/// True when the value is a collection with at least one item.
/// </summary>
public class IsListNotNullOrEmptyConverter : BaseConverterOneWay
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is IEnumerable list && list.GetEnumerator().MoveNext();
}

/// <summary>
/// True when the value is null or an empty collection.
/// </summary>
public class IsListNullOrEmptyConverter : BaseConverterOneWay
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is IEnumerable list && list.GetEnumerator().MoveNext());
}

/// <summary>
/// The toolkit's older converter: false for null, an empty string or an empty collection.
/// </summary>
public class IsNotNullOrEmptyConverter : BaseConverterOneWay
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is IEnumerable items ? items.GetEnumerator().MoveNext() : value is not null;
}

/// <summary>
/// Evaluates the parameter with x standing for the value, e.g. "x*0.71". Only products of x and
/// numbers are understood, which is all the app writes.
/// </summary>
public class MathExpressionConverter : BaseConverterOneWay
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var x = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
        return ((string)parameter).Split('*').Aggregate(1d, (product, term) =>
            product * (term.Trim() == "x" ? x : double.Parse(term, CultureInfo.InvariantCulture)));
    }
}

public enum MultiBindingCondition
{
    None,
    All,
    Any,
}

/// <summary>
/// Combines bool values: All needs every value true, Any at least one, None none. Any value that
/// is not a bool, or no values at all, gives false.
/// </summary>
public class VariableMultiValueConverter : IMultiValueConverter
{
    public MultiBindingCondition ConditionType { get; set; }

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values is null || values.Length == 0 || values.Any(v => v is not bool))
        {
            return false;
        }

        var trueCount = values.Count(v => (bool)v);
        return ConditionType switch
        {
            MultiBindingCondition.All => trueCount == values.Length,
            MultiBindingCondition.Any => trueCount > 0,
            _ => trueCount == 0,
        };
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) =>
        throw new NotSupportedException($"{nameof(VariableMultiValueConverter)} converts one way only.");
}

/// <summary>
/// One converter's parameter in a list handed to a multi-converter: the converter type it is for
/// and its value.
/// </summary>
public class MultiConverterParameter
{
    public Type ConverterType { get; set; }

    public object Value { get; set; }
}

/// <summary>
/// The state a layout shows.
/// </summary>
public enum LayoutState
{
    None,
    Loading,
    Saving,
    Success,
    Error,
    Empty,
    Custom,
}
