/*
 * Binding converter that turns an Address into the text from its GetDescription method; any other
 * value, null included, becomes an empty string.
 */
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
namespace ZenvaRen.Mobile.Converters
{
    public class AddressToDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Address address ?
                address.GetDescription() : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
