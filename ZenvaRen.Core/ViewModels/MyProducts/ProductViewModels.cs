/*
 * Holds a view model for each kind of stored policy, all built on ProductBaseViewModel. Each
 * constructor registers its questions through Ask and the Ask* helpers. Each Fill override copies
 * answers back onto a Policy: it calls base.Fill first, then writes its own fields, and strips
 * spaces from registrations and upper-cases them. ProductViewModelFactory puts its services into
 * one ProductServices shared by every view model it creates, and it chooses the class from the
 * policy's type.
 */
using System.Windows.Input;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Validators;

namespace ZenvaRen.Core.ViewModels.MyProducts;

/// <summary>
/// A car, van or motorbike: its registration, insurance and service dates. The registration is
/// looked up once it is given.
/// </summary>
public abstract class VehicleProductBaseViewModel : ProductBaseViewModel
{
    internal VehicleProductBaseViewModel(Policy policy, ProductServices services) : base(policy, services)
    {
        // Registration is asked before the other questions here. BaseProductInformationViewModel
        // treats step 1 of any VehicleProductBaseViewModel as the registration and starts
        // LookUpVehicle once that step is valid.
        Registration = Ask(policy.Registration, Strings.RemindersFormTitleRegistration, Strings.EnterRegistration, false, "registration",
            FormRules.IsRegistration, Strings.EnterAValidRegistration);
        // Vehicles pass optional: true. Dated and pet products call AskExpiryDate with no
        // argument.
        AskExpiryDate(optional: true);
        AskProvider();
        AskPolicyNumber();
        ServiceExpiryDate = Ask(policy.ServiceExpiryDate, Strings.NextServiceQuestion, Strings.DatePickerEmptyState, true, "service_date");
    }

    /// <summary>
    /// The title shows the registration upper-cased with its spaces kept, e.g. "ab12 cde" gives
    /// "AB12 CDE". A null, empty or whitespace registration falls back to the base display value.
    /// </summary>
    public override string DisplayValue => string.IsNullOrWhiteSpace(Registration.Value) ? base.DisplayValue : Registration.Value.ToUpperInvariant();

    public override ProductDisclaimer Disclaimer { get; } = new()
    {
        DisclaimerTitle = Strings.VehicleDisclaimerTitle,
        DisclaimerExpandableLabelTitle = Strings.VehicleDisclaimerExpandableTitle,
        DisclaimerExpandableLabelDescription = Strings.VehicleDisclaimerExpandableDescription
    };

    public ValidatingValue<string> Registration { get; }

    public ValidatingValue<DateTime?> ServiceExpiryDate { get; }

    /// <summary>
    /// The registration's lookup, which finds the vehicle's MOT and tax dates.
    /// </summary>
    internal IMonitorable<Vehicle> LookUpVehicle() => Services.VehicleLookup.GetOrCreate(Registration.Value.Replace(" ", "").ToUpperInvariant());

    protected override void Fill(Policy policy)
    {
        base.Fill(policy);
        // Stored in the same key form that LookUpVehicle uses, e.g. "ab12 cde" becomes "AB12CDE".
        // A null registration stays null because of the ?. operator.
        policy.Registration = Registration.Value?.Replace(" ", "").ToUpperInvariant();
        policy.ServiceExpiryDate = ServiceExpiryDate.Value;
    }
}

public class CarProductViewModel : VehicleProductBaseViewModel
{
    /// <summary>
    /// Car, van and motorbike add nothing to the base class; only the class differs. The factory
    /// builds this one for PolicyType.Car and TemporaryCarInsurance.
    /// </summary>
    internal CarProductViewModel(Policy policy, ProductServices services) : base(policy, services)
    {
    }
}

public class VanProductViewModel : VehicleProductBaseViewModel
{
    internal VanProductViewModel(Policy policy, ProductServices services) : base(policy, services)
    {
    }
}

public class MotorbikeProductViewModel : VehicleProductBaseViewModel
{
    /// <summary>
    /// The factory builds this for both PolicyType.Motorbike and PolicyType.Bike.
    /// </summary>
    internal MotorbikeProductViewModel(Policy policy, ProductServices services) : base(policy, services)
    {
    }
}

/// <summary>
/// A product known by its end date, provider and policy or account number.
/// </summary>
public abstract class DatedProductViewModel : ProductBaseViewModel
{
    /// <summary>
    /// providerQuestion defaults to the insurer wording. Mortgage and broadband pass
    /// Strings.ProviderQuestion, and energy passes Strings.SupplierQuestion.
    /// </summary>
    internal DatedProductViewModel(Policy policy, ProductServices services, string providerQuestion = Strings.RemindersQuestionInsurer)
        : base(policy, services)
    {
        AskExpiryDate();
        AskProvider(providerQuestion);
        AskPolicyNumber();
    }
}

public class HomeProductViewModel : DatedProductViewModel
{
    internal HomeProductViewModel(Policy policy, ProductServices services) : base(policy, services)
    {
    }
}

public class TravelProductViewModel : DatedProductViewModel
{
    internal TravelProductViewModel(Policy policy, ProductServices services) : base(policy, services)
    {
    }
}

public class MortgageProductViewModel : DatedProductViewModel
{
    internal MortgageProductViewModel(Policy policy, ProductServices services) : base(policy, services, Strings.ProviderQuestion)
    {
    }
}

public class EnergyProductViewModel : DatedProductViewModel
{
    internal EnergyProductViewModel(Policy policy, ProductServices services) : base(policy, services, Strings.SupplierQuestion)
    {
    }
}

public class BroadbandProductViewModel : DatedProductViewModel
{
    internal BroadbandProductViewModel(Policy policy, ProductServices services) : base(policy, services, Strings.ProviderQuestion)
    {
    }
}

/// <summary>
/// Breakdown cover, for one of the user's vehicles.
/// </summary>
public class BreakdownCoverProductViewModel : DatedProductViewModel
{
    internal BreakdownCoverProductViewModel(Policy policy, ProductServices services) : base(policy, services)
    {
        // The registration is asked after the end date, provider and policy number. This class is
        // not a VehicleProductBaseViewModel, so the question flow runs no vehicle lookup for it.
        Registration = Ask(policy.Registration, Strings.RemindersFormTitleRegistration, Strings.EnterRegistration, true, "registration",
            FormRules.IsRegistration, Strings.EnterAValidRegistration);
        // The command parameter is cast to VehicleViewModel, so it must be one. Its registration
        // then replaces whatever was typed.
        SelectSavedVehicle = new BaseCommand(vehicle => Registration.Value = ((VehicleViewModel)vehicle).Registration);
    }

    public ValidatingValue<string> Registration { get; }

    /// <summary>
    /// Takes one of the user's saved vehicles as the covered one.
    /// </summary>
    public ICommand SelectSavedVehicle { get; }

    protected override void Fill(Policy policy)
    {
        base.Fill(policy);
        policy.Registration = Registration.Value?.Replace(" ", "").ToUpperInvariant();
    }
}

/// <summary>
/// Pet insurance and the pets it covers.
/// </summary>
public class PetProductViewModel : ProductBaseViewModel
{
    internal PetProductViewModel(Policy policy, ProductServices services) : base(policy, services)
    {
        // The pets come first: the view form opens them at step 1.
        Pets = Ask(policy.PetNames, Strings.PetNamesQuestion, Strings.PetNamesPlaceholder, true, "pet_names");
        AskExpiryDate();
        AskProvider();
        AskPolicyNumber();
        // PetNames and NumberOfPetsDescription are computed from Pets.Value. Any property change
        // on Pets is therefore re-raised as a change of both, so the bound text stays current.
        Pets.PropertyChanged += (_, _) =>
        {
            OnPropertyChanged(nameof(PetNames));
            OnPropertyChanged(nameof(NumberOfPetsDescription));
        };
    }

    public string PetNames => string.Join(", ", Names);

    /// <summary>
    /// "Rex" gives Strings.OnePet with 1. "Rex, Tilly" gives Strings.NumberOfPets with 2. An empty
    /// or null answer also uses NumberOfPets, with 0.
    /// </summary>
    public string NumberOfPetsDescription => string.Format(Names.Length == 1 ? Strings.OnePet : Strings.NumberOfPets, Names.Length);

    public ValidatingValue<string> Pets { get; }

    /// <summary>
    /// Entries are trimmed and empty ones dropped, so " Rex , ,Tilly" gives ["Rex", "Tilly"]. A
    /// null answer gives an empty array.
    /// </summary>
    private string[] Names => (Pets.Value ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

    protected override void Fill(Policy policy)
    {
        base.Fill(policy);
        policy.PetNames = Pets.Value;
    }
}

/// <summary>
/// A mobile phone contract: its network, kind, data and end date.
/// </summary>
public class MobileContractProductViewModel : ProductBaseViewModel
{
    internal MobileContractProductViewModel(Policy policy, ProductServices services) : base(policy, services)
    {
        // The provider is asked first here, worded as the network.
        AskProvider(Strings.RemindersQuestionNetwork);
        // Both picker answers are held as object. Fill turns them back into the policy's field
        // types.
        MobileContractType = Ask<object>(policy.MobileContractType, Strings.RemindersQuestionTypeOfContract, Strings.PickerEmptyState, true, "contract_type");
        DataAllowance = Ask<object>(policy.DataAllowance, Strings.RemindersQuestionDataAllowance, Strings.PickerEmptyState, true, "data_allowance");
        AskExpiryDate();
        AskPolicyNumber();
    }

    /// <summary>
    /// A Models.Policies.MobileContractType.
    /// </summary>
    public IValidatingValue<object> MobileContractType { get; }

    public IValidatingValue<object> DataAllowance { get; }

    protected override void Fill(Policy policy)
    {
        base.Fill(policy);
        // The as-cast yields null unless the picked value is a boxed MobileContractType. The data
        // allowance is stored as its ToString text.
        policy.MobileContractType = MobileContractType.Value as Models.Policies.MobileContractType?;
        policy.DataAllowance = DataAllowance.Value?.ToString();
    }
}

/// <summary>
/// Builds the view model of a stored product by its type.
/// </summary>
public class ProductViewModelFactory : IFactory<ProductBaseViewModel, Policy>
{
    private readonly ProductServices services;

    public ProductViewModelFactory(IMonitorableFactory<string, Vehicle> vehicleMonitorableFactory, IRepository<Policy> policyRepository,
        IPermissionManager permissionManager, IOpenSystemAppSettingsService openSystemAppSettingsService)
    {
        // One ProductServices instance goes to every view model this factory creates, so all of
        // them share the same lookup factory, repository and managers.
        services = new ProductServices
        {
            VehicleLookup = vehicleMonitorableFactory,
            Policies = policyRepository,
            PermissionManager = permissionManager,
            SystemSettings = openSystemAppSettingsService
        };
    }

    /// <summary>
    /// Some types share a class: Car and TemporaryCarInsurance, Motorbike and Bike, BreakdownCover
    /// and Breakdown. Any type not listed, Home included, falls through to HomeProductViewModel.
    /// </summary>
    public ProductBaseViewModel Create(Policy param) => param.PolicyType switch
    {
        PolicyType.Car or PolicyType.TemporaryCarInsurance => new CarProductViewModel(param, services),
        PolicyType.Van => new VanProductViewModel(param, services),
        PolicyType.Motorbike or PolicyType.Bike => new MotorbikeProductViewModel(param, services),
        PolicyType.Pet => new PetProductViewModel(param, services),
        PolicyType.Travel => new TravelProductViewModel(param, services),
        PolicyType.Mortgage => new MortgageProductViewModel(param, services),
        PolicyType.Energy => new EnergyProductViewModel(param, services),
        PolicyType.Broadband => new BroadbandProductViewModel(param, services),
        PolicyType.Mobile => new MobileContractProductViewModel(param, services),
        PolicyType.BreakdownCover or PolicyType.Breakdown => new BreakdownCoverProductViewModel(param, services),
        _ => new HomeProductViewModel(param, services)
    };
}
