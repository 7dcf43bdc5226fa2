/*
 * Picks a ProductVariants value from the runtime type of a bound view model, accepting both the
 * product-type view model and the product view model for each product line. Each check pairs one
 * of each kind, and the checks run top to bottom, returning on the first match.
 */
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.ViewModels.ProductTypes;
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.Converters;

public class InsuranceProductTypeViewModelToProductVariantConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// Type tests with is return false for null, so a null value fails every check and reaches
		// the Car fallback.
		if (value is CarInsuranceProductTypeViewModel || value is CarProductViewModel)
			return ProductVariants.Car;

		if (value is VanInsuranceProductTypeViewModel || value is VanProductViewModel)
			return ProductVariants.Van;

		if (value is MotorbikeInsuranceProductTypeViewModel || value is MotorbikeProductViewModel)
			return ProductVariants.Motorbike;

		if (value is HomeInsuranceProductTypeViewModel || value is HomeProductViewModel)
			return ProductVariants.Home;

		if (value is PetInsuranceProductTypeViewModel || value is PetProductViewModel)
			return ProductVariants.Pet;

		if (value is TravelInsuranceProductTypeViewModel || value is TravelProductViewModel)
			return ProductVariants.Travel;

		if (value is EnergyProductTypeViewModel || value is EnergyProductViewModel)
			return ProductVariants.Energy;

		if (value is BroadbandProductTypeViewModel || value is BroadbandProductViewModel)
			return ProductVariants.Broadband;

		if (value is MobileProductTypeViewModel || value is MobileContractProductViewModel)
			return ProductVariants.Mobile;

		if (value is MortgageProductTypeViewModel || value is MortgageProductViewModel)
			return ProductVariants.Mortgage;

		if (value is BreakdownCoverProductTypeViewModel || value is BreakdownCoverProductViewModel)
			return ProductVariants.BreakdownCover;

		// Any unrecognised view model type also gets Car, so the binding always receives a
		// variant.
		return ProductVariants.Car;
	}

	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}
