/*
 * Resolves the primary brand colour resource for either a ProductVariants or a
 * ProductCategoryVariants value, so the same converter can colour both single products and whole
 * categories. Variants are grouped by family. The three vehicle variants and temporary car
 * insurance share the motor colour, energy, broadband and mobile share utilities, and MOT,
 * service, tax and breakdown share car care. Each result comes from
 * ResourceExtensions.GetResourceValue with the current application's resource dictionary and a key
 * name.
 */
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.Brand;
namespace ZenvaRen.Mobile.UIComponents.Converters;

public class ProductVariantToPrimaryColourConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// The variant test runs first. A variant with no case here also fails the category test,
		// since a value has only one enum type, and lands on DefaultOnFocus.
		if (value is ProductVariants productVariantsValues)
		{
			switch (productVariantsValues)
			{
				case ProductVariants.Car:
				case ProductVariants.Van:
				case ProductVariants.Motorbike:
				case ProductVariants.TemporaryCarInsurance:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryMotor");
				case ProductVariants.Home:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryHome");
				case ProductVariants.Life:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryLife");
				case ProductVariants.Pet:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryPet");
				case ProductVariants.Travel:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryTravel");
				case ProductVariants.Energy:
				case ProductVariants.Broadband:
				case ProductVariants.Mobile:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryUtilities");
				case ProductVariants.Mortgage:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryFinance");
				case ProductVariants.VehicleService:
				case ProductVariants.VehicleTax:
				case ProductVariants.MOT:
				case ProductVariants.BreakdownCover:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryCarCare");
				// Generic takes a neutral monochrome resource instead of a product colour.
				case ProductVariants.Generic:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "MonoCharcoal");
			}
		}


		// Category values map to the same primary keys used by the matching variant families, plus
		// a Business key that no variant reaches.
		if (value is ProductCategoryVariants productCategoryVariantsValues)
		{
			switch (productCategoryVariantsValues)
			{
				case ProductCategoryVariants.Business:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryBusiness");
				case ProductCategoryVariants.CarCare:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryCarCare");
				case ProductCategoryVariants.Finance:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryFinance");
				case ProductCategoryVariants.Home:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryHome");
				case ProductCategoryVariants.Life:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryLife");
				case ProductCategoryVariants.Motor:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryMotor");
				case ProductCategoryVariants.Pet:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryPet");
				case ProductCategoryVariants.Travel:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryTravel");
				case ProductCategoryVariants.Utilities:
					return ResourceExtensions.GetResourceValue(Application.Current.Resources, "ProductsPrimaryUtilities");
			}
		}

		// Null, other types and unmatched enum values all get the DefaultOnFocus resource here,
		// unlike the secondary converter, which falls back to transparent.
		return ResourceExtensions.GetResourceValue(Application.Current.Resources, "DefaultOnFocus");
	}

	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}
