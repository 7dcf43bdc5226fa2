using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZenvaRen.Mobile.Converters
{
    public enum NumericComparisonType
    {
        IsEqualTo,
        IsNotEqualTo,

        /// <summary>
        /// ComparisonNumber is less than the number, e.g. the second pet's entry shows for more than 1 pet.
        /// </summary>
        IsLessThan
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
            value is int number && ComparisonType switch
            {
                NumericComparisonType.IsEqualTo => number == ComparisonNumber,
                NumericComparisonType.IsNotEqualTo => number != ComparisonNumber,
                _ => ComparisonNumber < number,
            };

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
