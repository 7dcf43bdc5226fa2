/*
 * Gives each product the user can add reminders for a display name and the type of policy created
 * for it. The abstract base stores both values from its constructor. Each concrete class passes
 * one fixed pair from its parameterless primary constructor, so a new product type needs only one
 * more one-line class, with no state of its own.
 */
using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Core.ViewModels.ProductTypes;

/// <summary>
/// A kind of product the user can add reminders for.
/// </summary>
public interface IProductTypeViewModel
{
    string Name { get; }

    /// <summary>
    /// The type of the policy created for it.
    /// </summary>
    PolicyType PolicyType { get; }
}

public abstract class ProductTypeViewModel : IProductTypeViewModel
{
    protected ProductTypeViewModel(PolicyType policyType, string name)
    {
        PolicyType = policyType;
        Name = name;
    }

    public string Name { get; }

    public PolicyType PolicyType { get; }
}

public class CarInsuranceProductTypeViewModel() : ProductTypeViewModel(PolicyType.Car, Strings.RemindersCarInsurancePolicy);

public class VanInsuranceProductTypeViewModel() : ProductTypeViewModel(PolicyType.Van, Strings.RemindersVanInsurancePolicy);

public class MotorbikeInsuranceProductTypeViewModel() : ProductTypeViewModel(PolicyType.Motorbike, Strings.RemindersMotorbikeInsurancePolicy);

public class HomeInsuranceProductTypeViewModel() : ProductTypeViewModel(PolicyType.Home, Strings.RemindersHomeInsurancePolicy);

public class PetInsuranceProductTypeViewModel() : ProductTypeViewModel(PolicyType.Pet, Strings.RemindersPetInsurancePolicy);

public class TravelInsuranceProductTypeViewModel() : ProductTypeViewModel(PolicyType.Travel, Strings.RemindersTravelInsurancePolicy);

public class EnergyProductTypeViewModel() : ProductTypeViewModel(PolicyType.Energy, Strings.RemindersEnergyPolicy);

public class BroadbandProductTypeViewModel() : ProductTypeViewModel(PolicyType.Broadband, Strings.RemindersBroadbandPolicy);

public class MobileProductTypeViewModel() : ProductTypeViewModel(PolicyType.Mobile, Strings.RemindersMobilePolicy);

public class MortgageProductTypeViewModel() : ProductTypeViewModel(PolicyType.Mortgage, Strings.RemindersMortgagePolicy);

public class BreakdownCoverProductTypeViewModel() : ProductTypeViewModel(PolicyType.BreakdownCover, Strings.RemindersBreakdownCover);
