using System.Globalization;
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.Headers.Converters;

/// <summary>
/// A product's start-screen illustration, e.g. "illustration_car" for Car; null for anything that
/// is not a product variant.
/// </summary>
public class ProductVariantToStartScreenImageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is ProductVariants variant ? ImageSource.FromFile($"illustration_{variant.ToString().ToLowerInvariant()}") : null;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
