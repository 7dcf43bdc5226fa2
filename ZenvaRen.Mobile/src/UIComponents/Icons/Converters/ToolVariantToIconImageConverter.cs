/*
 * Maps a ToolVariants value to the name of its icon image for display bindings. ConvertBack
 * throws, so conversion only works from the value to the view.
 */
using ZenvaRen.Core.Models;
using System;
using System.Globalization;

namespace ZenvaRen.Mobile.UIComponents.Icons.Converters;

public class ToolVariantToIconImageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Input that is not a ToolVariants, and any variant that has no case below, falls through
        // to the null return.
        if (value is ToolVariants productVariant)
            switch (productVariant)
            {
                case ToolVariants.VehicleCheck: return "icon_vehiclesearch";
                case ToolVariants.FuelPrices: return "icon_petrolstation";
                case ToolVariants.Finance: return "icon_finance";
                case ToolVariants.Help: return "icon_help";
                case ToolVariants.Rewards: return "icon_reward_large";
                case ToolVariants.ChargingpointLocator: return "icon_ev_charging_points";
                case ToolVariants.QuickQuotes: return "icon_quickquote";
            }

        // Nothing matched here, and this converter returns null, unlike the product converter,
        // which returns an empty string.
        return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
