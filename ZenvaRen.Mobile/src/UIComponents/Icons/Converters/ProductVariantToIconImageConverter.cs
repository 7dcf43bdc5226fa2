/*
 * Turns a ProductVariants value into the name of the icon image for that product, so a binding can
 * show the matching picture. Only Convert does any work: ConvertBack throws, so this converter can
 * only serve bindings that flow from the value to the view.
 */
using ZenvaRen.Mobile.UIComponents.Brand;
using System;
using System.Globalization;

namespace ZenvaRen.Mobile.UIComponents.Icons.Converters;

public class ProductVariantToIconImageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A value that is not a ProductVariants, including null, skips the switch. So does any
        // variant that has no case below. Both end at the empty-string return.
        if (value is ProductVariants variant)
            switch (variant)
            {
                case ProductVariants.Car: return "icon_car";
                case ProductVariants.TemporaryCarInsurance: return "icon_cartemp";
                case ProductVariants.Van: return "icon_van";
                case ProductVariants.Motorbike: return "icon_motorbike";
                case ProductVariants.Home: return "icon_home";
                case ProductVariants.Life: return "icon_life";
                case ProductVariants.Pet: return "icon_pet";
                case ProductVariants.Travel: return "icon_travel";
                case ProductVariants.Energy: return "icon_energy";
                case ProductVariants.Broadband: return "icon_broadband";
                case ProductVariants.Mobile: return "icon_mobile";
                case ProductVariants.Mortgage: return "icon_mortgage";
                case ProductVariants.VehicleService: return "icon_service";
                case ProductVariants.VehicleTax: return "icon_tax";
                case ProductVariants.BreakdownCover: return "icon_breakdown";
                case ProductVariants.MOT: return "icon_mot";
            }
        // The fallback for unmatched input is the empty string, not null. Code that uses this
        // converter should test for an empty name rather than for null.
        return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
