/*
 * Resolves the secondary brand colour resource for a ProductVariants value. Variants are grouped
 * into the same families as in the primary colour converter: motor, home, life, pet, travel,
 * utilities, finance and car care, with Generic on a light grey. Keys are looked up through
 * ResourceExtensions.GetResourceValue on the current application's resources.
 */
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.Brand;
namespace ZenvaRen.Mobile.UIComponents.Converters;

public class ProductVariantToSecondaryColourConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// Only ProductVariants is handled here; unlike in the primary converter, a
		// ProductCategoryVariants value is not matched and yields transparent.
		if (value is ProductVariants productVariantsValues)
		{
			switch (productVariantsValues)
			{
				case ProductVariants.Car:
				case ProductVariants.Van:
				case ProductVariants.Motorbike:
				case ProductVariants.TemporaryCarInsurance:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsSecondaryMotor");
				case ProductVariants.Home:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsSecondaryHome");
				case ProductVariants.Life:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsSecondaryLife");
				case ProductVariants.Pet:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsSecondaryPet");
				case ProductVariants.Travel:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsSecondaryTravel");
				case ProductVariants.Energy:
				case ProductVariants.Broadband:
				case ProductVariants.Mobile:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsSecondaryUtilities");
				case ProductVariants.Mortgage:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsSecondaryFinance");
				case ProductVariants.VehicleService:
				case ProductVariants.VehicleTax:
				case ProductVariants.MOT:
				case ProductVariants.BreakdownCover:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsSecondaryCarCare");
				case ProductVariants.Generic:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "MonoLightGrey");
			}
		}

		// A literal transparent Color rather than a resource, returned for null, other types and
		// variants without a case.
		return Microsoft.Maui.Graphics.Colors.Transparent;
	}

	/// <summary>
	/// Throws on every call, so the converter works only in one-way bindings.
	/// </summary>
	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}
