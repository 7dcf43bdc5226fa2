/*
 * Converts a ProductVariants value into a reminder label from the Strings resources, with one
 * string per variant. Null, non-variant input and any variant without a case, such as Generic, all
 * return the car insurance policy label.
 */
using ZenvaRen.Core;
using ZenvaRen.Mobile.UIComponents.Brand;
namespace ZenvaRen.Mobile.UIComponents.Converters;

public class ProductVariantToLabelTextConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		if (value is ProductVariants productVariantsValues)
		{
			switch (productVariantsValues)
			{
				case ProductVariants.Car:
					return Strings.RemindersCarInsurancePolicy;
				case ProductVariants.TemporaryCarInsurance:
					return Strings.RemindersTemporaryCarInsurancePolicy;
				case ProductVariants.Van:
					return Strings.RemindersVanInsurancePolicy;
				case ProductVariants.Motorbike:
					return Strings.RemindersMotorbikeInsurancePolicy;
				case ProductVariants.Home:
					return Strings.RemindersHomeInsurancePolicy;
				case ProductVariants.Life:
					return Strings.RemindersLifeInsurancePolicy;
				case ProductVariants.Pet:
					return Strings.RemindersPetInsurancePolicy;
				case ProductVariants.Travel:
					return Strings.RemindersTravelInsurancePolicy;
				case ProductVariants.Energy:
					return Strings.RemindersEnergyPolicy;
				case ProductVariants.Broadband:
					return Strings.RemindersBroadbandPolicy;
				case ProductVariants.Mobile:
					return Strings.RemindersMobilePolicy;
				case ProductVariants.Mortgage:
					return Strings.RemindersMortgagePolicy;
				case ProductVariants.VehicleService:
					return Strings.RemindersVehicleServicePolicy;
				case ProductVariants.VehicleTax:
					return Strings.RemindersVehicleTaxPolicy;
				// MOT uses the shared Strings.Mot text rather than a Reminders-prefixed entry.
				case ProductVariants.MOT:
					return Strings.Mot;
				case ProductVariants.BreakdownCover:
					return Strings.RemindersBreakdownCover;
			}
		}

		// Fallback for anything unmatched above; it is the same string as the Car case, so an
		// unknown variant is shown with the car label.
		return Strings.RemindersCarInsurancePolicy;
	}

	/// <summary>
	/// Throws on every call; the converter serves one-way bindings only.
	/// </summary>
	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}
