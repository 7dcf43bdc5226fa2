/*
 * Multi-value converter that yields a bool and can be used directly as a XAML markup extension,
 * because ProvideValue returns the instance itself.
 */
using System;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZenvaRen.Mobile.Converters
{
    /// <summary>
    /// This is a multivalue converter that determines if multiple values are the same
    /// </summary>
    public class MultiValueEqualityConverter : IMultiValueConverter, IMarkupExtension
    {
        public bool Invert { get; set; } = false;

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
           
            // True when every value equals the first by Equals, or when all values are null. An
            // empty array gives true and a null array gives false, so [1, 1, null] gives false.
            // Invert flips the result.
            bool result = 
                (values != null && values.All(o => o != null && o.Equals(values[0]))) ||
                (values != null && values.All(o => o == null));
            return Invert ? !result : result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
        
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
