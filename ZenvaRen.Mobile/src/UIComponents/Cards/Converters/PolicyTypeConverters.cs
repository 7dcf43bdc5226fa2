/*
 * Converts a PolicyType into what the cards show for it. ToProductVariant is the one mapping the
 * other converters build on: the category and display-name converters first turn the policy type
 * into a product variant and then switch on that. A policy type added to ToProductVariant
 * therefore also gets its own category and name. Only the product-variant converter accepts a
 * value back, and it ignores that value; the other two throw on ConvertBack.
 */
using System.Globalization;
using ZenvaRen.Core;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.Cards.Converters;

/// <summary>
/// The product variant a policy type is shown as; policy types with no product of their own are
/// Generic.
/// </summary>
public class PolicyTypeToProductVariantConverter : IValueConverter
{
    /// <summary>
    /// Null, or any value that is not a listed PolicyType, becomes Generic instead of failing.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => ToProductVariant(value);

    /// <summary>
    /// Two-way card properties (OnboardingProductCard) hand the variant back: nothing is written.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;

    /// <summary>
    /// Matches on the boxed value, so anything outside the listed PolicyType members, including
    /// null, falls to Generic. Two pairs share a variant: Bike and Motorbike both give Motorbike,
    /// and BreakdownCover and Breakdown both give BreakdownCover.
    /// </summary>
    internal static ProductVariants ToProductVariant(object value) => value switch
    {
        PolicyType.Car => ProductVariants.Car,
        PolicyType.Van => ProductVariants.Van,
        PolicyType.Bike or PolicyType.Motorbike => ProductVariants.Motorbike,
        PolicyType.Home => ProductVariants.Home,
        PolicyType.Pet => ProductVariants.Pet,
        PolicyType.Travel => ProductVariants.Travel,
        PolicyType.Life => ProductVariants.Life,
        PolicyType.Mortgage => ProductVariants.Mortgage,
        PolicyType.Energy => ProductVariants.Energy,
        PolicyType.Broadband => ProductVariants.Broadband,
        PolicyType.Mobile => ProductVariants.Mobile,
        PolicyType.BreakdownCover or PolicyType.Breakdown => ProductVariants.BreakdownCover,
        PolicyType.TemporaryCarInsurance => ProductVariants.TemporaryCarInsurance,
        _ => ProductVariants.Generic
    };
}

/// <summary>
/// The brand colour group of a policy type, as its product variant's group.
/// </summary>
public class PolicyTypeToProductCategoryVariantConverter : IValueConverter
{
    /// <summary>
    /// Biz is checked first because ToProductVariant maps it to Generic, which would otherwise land
    /// in Motor. Car, Van, Motorbike, TemporaryCarInsurance and Generic all fall to Motor. For
    /// example, Breakdown gives BreakdownCover and then CarCare, while Mobile gives Utilities.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is PolicyType.Biz ? ProductCategoryVariants.Business : PolicyTypeToProductVariantConverter.ToProductVariant(value) switch
        {
            ProductVariants.Home => ProductCategoryVariants.Home,
            ProductVariants.Pet => ProductCategoryVariants.Pet,
            ProductVariants.Travel => ProductCategoryVariants.Travel,
            ProductVariants.Life => ProductCategoryVariants.Life,
            ProductVariants.Mortgage => ProductCategoryVariants.Finance,
            ProductVariants.Energy or ProductVariants.Broadband or ProductVariants.Mobile => ProductCategoryVariants.Utilities,
            ProductVariants.BreakdownCover => ProductCategoryVariants.CarCare,
            _ => ProductCategoryVariants.Motor
        };

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}

/// <summary>
/// A policy type's display name, e.g. "Car insurance"; types without one show their enum name.
/// </summary>
public class PolicyTypeToDisplayStringConverter : IValueConverter
{
    /// <summary>
    /// Each type with its own variant takes the matching Reminders string, so Bike and Motorbike
    /// share the motorbike name. Anything that maps to Generic shows value.ToString(), which is the
    /// enum member name such as Biz, and null gives null.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        PolicyTypeToProductVariantConverter.ToProductVariant(value) switch
        {
            ProductVariants.Car => Strings.RemindersCarInsurancePolicy,
            ProductVariants.Van => Strings.RemindersVanInsurancePolicy,
            ProductVariants.Motorbike => Strings.RemindersMotorbikeInsurancePolicy,
            ProductVariants.Home => Strings.RemindersHomeInsurancePolicy,
            ProductVariants.Pet => Strings.RemindersPetInsurancePolicy,
            ProductVariants.Travel => Strings.RemindersTravelInsurancePolicy,
            ProductVariants.Life => Strings.RemindersLifeInsurancePolicy,
            ProductVariants.Mortgage => Strings.RemindersMortgagePolicy,
            ProductVariants.Energy => Strings.RemindersEnergyPolicy,
            ProductVariants.Broadband => Strings.RemindersBroadbandPolicy,
            ProductVariants.Mobile => Strings.RemindersMobilePolicy,
            ProductVariants.BreakdownCover => Strings.RemindersBreakdownCover,
            ProductVariants.TemporaryCarInsurance => Strings.RemindersTemporaryCarInsurancePolicy,
            _ => value?.ToString()
        };

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
