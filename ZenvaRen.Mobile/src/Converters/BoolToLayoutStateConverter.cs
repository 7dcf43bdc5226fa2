using System;
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Converters
{
    /// <summary>
    /// Whether data has loaded, as the layout state to show: loaded shows the content (None),
    /// anything else the loading state.
    /// </summary>
    public class BoolToLayoutStateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is true ? LayoutState.None : LayoutState.Loading;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
