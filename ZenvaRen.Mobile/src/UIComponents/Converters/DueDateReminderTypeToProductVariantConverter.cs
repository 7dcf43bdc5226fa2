/*
 * Maps a DueDateReminderType to the ProductVariants value that the brand styling converters use,
 * so a reminder can reuse its product's colours and label text. Vehicle reminders are grouped by
 * kind. Basic and comprehensive insurance for the same vehicle share that vehicle's variant. MOT,
 * service and VED reminders for car, motorbike and van each share one variant. The conversion runs
 * one way only.
 */
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Mobile.UIComponents.Brand;
namespace ZenvaRen.Mobile.UIComponents.Converters;

public class DueDateReminderTypeToProductVariantConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// A null, a value of another type, or a reminder type without a case below all reach the
		// Car fallback, so the result is never null.
		if (value is DueDateReminderType dueDateReminderType)
		{
			switch (dueDateReminderType)
			{
				case DueDateReminderType.BasicCar:
				case DueDateReminderType.ComprehensiveCar:
					return ProductVariants.Car;
				case DueDateReminderType.BasicMotorbike:
				case DueDateReminderType.ComprehensiveMotorbike:
					return ProductVariants.Motorbike;
				case DueDateReminderType.BasicVan:
				case DueDateReminderType.ComprehensiveVan:
					return ProductVariants.Van;
				case DueDateReminderType.Car_MOT:
				case DueDateReminderType.Motorbike_MOT:
				case DueDateReminderType.Van_MOT:					
					return ProductVariants.MOT;
				case DueDateReminderType.Car_Service:
				case DueDateReminderType.Motorbike_Service:
				case DueDateReminderType.Van_Service:
					return ProductVariants.VehicleService;
				case DueDateReminderType.Car_VED:
				case DueDateReminderType.Motorbike_VED:
				case DueDateReminderType.Van_VED:
					return ProductVariants.VehicleTax;
				case DueDateReminderType.Home:
					return ProductVariants.Home;
				case DueDateReminderType.Pet:
					return ProductVariants.Pet;
				case DueDateReminderType.Travel:
					return ProductVariants.Travel;
				case DueDateReminderType.Life:
					return ProductVariants.Mortgage;
				case DueDateReminderType.EnergySupplier:
					return ProductVariants.Energy;
				case DueDateReminderType.BroadbandSupplier:
					return ProductVariants.Broadband;
				case DueDateReminderType.MobileProvider:
					return ProductVariants.Mobile;
				case DueDateReminderType.Breackdown:
					return ProductVariants.BreakdownCover;
			}
		}

		return ProductVariants.Car;
	}

	/// <summary>
	/// Throws on every call, so bindings using this converter must not write back to their source.
	/// </summary>
	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}
