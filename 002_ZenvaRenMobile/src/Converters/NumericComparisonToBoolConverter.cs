using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZenvaRen.Mobile.Converters
{
    public enum NumericComparisonType
    {
        IsEqualTo
    }

    /// <summary>
    /// True when the number compares to ComparisonNumber as ComparisonType says, e.g. a form step
    /// IsEqualTo 2. Usable inline as a markup extension.
    /// </summary>
    [AcceptEmptyServiceProvider]
    public class NumericComparisonToBoolConverter : IValueConverter, IMarkupExtension
    {
        public int ComparisonNumber { get; set; }

        public NumericComparisonType ComparisonType { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is int number && ComparisonType == NumericComparisonType.IsEqualTo && number == ComparisonNumber;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
