/*
 * Chooses the on-focus colour resource for a product category, with one named resource per
 * ProductCategoryVariants value. Each value is looked up through
 * ResourceExtensions.GetResourceValue against the current application's resource dictionary. Input
 * that is not a category yields a transparent colour instead of a resource.
 */
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.Brand;
namespace ZenvaRen.Mobile.UIComponents.Converters;

public class ProductCategoryVariantToFocusColorConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		if (value is ProductCategoryVariants productCategoryVariantsValues)
		{
			switch (productCategoryVariantsValues)
			{
				case ProductCategoryVariants.Business:
					// Application.Current must be set whenever a category is converted, since its
					// Resources are read directly.
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsOnFocusBusiness");
				case ProductCategoryVariants.CarCare:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsOnFocusCarCare");
				case ProductCategoryVariants.Finance:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsOnFocusFinance");
				case ProductCategoryVariants.Home:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsOnFocusHome");
				case ProductCategoryVariants.Life:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsOnFocusLife");
				case ProductCategoryVariants.Motor:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsOnFocusMotor");
				case ProductCategoryVariants.Pet:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsOnFocusPet");
				case ProductCategoryVariants.Travel:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsOnFocusTravel");
				case ProductCategoryVariants.Utilities:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsOnFocusUtilities");
				// Catches any category value without its own case, so every category input returns
				// the ProductsOnFocusDefault resource rather than transparent.
				default:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsOnFocusDefault");
			}
		}

		// Reached only for null or non-category input.
		return Microsoft.Maui.Graphics.Colors.Transparent;
	}

	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}
