using System.Globalization;
using ZenvaRen.Core.Models;
using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.UIComponents.Cards.Converters;

/// <summary>
/// A tool's brand colour from the app resources: vehicle tools take Car Care, finance Finance,
/// quick quotes Motor, rewards the brand blue; help and custom tools are light grey.
/// </summary>
public class ToolVariantToPrimaryColourConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        Application.Current.Resources.GetResourceValue(value switch
        {
            ToolVariants.VehicleCheck or ToolVariants.FuelPrices or ToolVariants.ChargingpointLocator => "ProductsPrimaryCarCare",
            ToolVariants.Finance => "ProductsPrimaryFinance",
            ToolVariants.QuickQuotes => "ProductsPrimaryMotor",
            ToolVariants.Rewards => "BrandBlue",
            _ => "MonoLightGrey"
        });

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
