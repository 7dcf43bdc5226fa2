/*
 * Builds the dashboard's reminder view models from a product list. Create walks the products in
 * order; for each, it adds a placeholder when the expiry is missing, then one reminder per known
 * date in the order expiry, service, MOT, tax. DueDates collects those dates, looking up the
 * vehicle record by registration for vehicle types. Reminder grades urgency against today and
 * switches to a quote reminder when a matching quick quote exists. Link, Type and CallToAction map
 * product type and date kind to the page to open, the reminder type and the button text.
 */
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.Web;

namespace ZenvaRen.Core.ViewModels.Dashboard;

/// <summary>
/// Turns the stored products into reminders: one for each date a product is due on (its expiry,
/// and for vehicles the service from the product and the MOT and tax from the vehicle's record),
/// and a "to be added" reminder for a product whose expiry date is missing.
/// </summary>
public class DueDateReminderFactory : IFactory<List<DueDateReminderViewModel>, List<Policy>>
{
    /// <summary>
    /// A reminder due within this many days is urgent.
    /// </summary>
    public const int UrgentWithinDays = 30;

    /// <summary>
    /// Page appends a path to this base for the comparison and booking pages.
    /// </summary>
    private const string Site = "https://comparesite.example/";

    private readonly IRepository<Vehicle> vehicleRepository;
    private readonly IRepository<TopThreeCarQuickQuotes> quickQuoteRepository;
    private readonly IFactory<ProductBaseViewModel, Policy> productViewModelFactory;
    private readonly IAuthenticationService authenticationService;
    private readonly WebAboutItemService webAboutItemService;

    public DueDateReminderFactory(IRepository<Vehicle> vehicleRepository, IRepository<TopThreeCarQuickQuotes> quickQuoteRepository,
        IFactory<ProductBaseViewModel, Policy> productViewModelFactory, IAuthenticationService authenticationService,
        WebAboutItemService webAboutItemService)
    {
        this.vehicleRepository = vehicleRepository;
        this.quickQuoteRepository = quickQuoteRepository;
        this.productViewModelFactory = productViewModelFactory;
        this.authenticationService = authenticationService;
        this.webAboutItemService = webAboutItemService;
    }

    /// <summary>
    /// Which date of a product a reminder is about; it selects the link, button text and reminder
    /// type.
    /// </summary>
    private enum DateKind
    {
        Expiry,
        Mot,
        Service,
        Tax
    }

    public List<DueDateReminderViewModel> Create(List<Policy> param)
    {
        // Read once per call, so every reminder from one Create shares the same sign-in state.
        var signedIn = authenticationService.HasUnexpiredAuthenticationResult();
        var reminders = new List<DueDateReminderViewModel>();
        foreach (var policy in param)
        {
            // Other dates are still added below, so one product can yield both a placeholder and
            // dated reminders, e.g. a car with no expiry but a service date.
            if (policy.ExpiryDate == null)
            {
                reminders.Add(Skeleton(policy));
            }
            foreach (var (kind, date) in DueDates(policy))
            {
                reminders.Add(Reminder(policy, kind, date, signedIn));
            }
        }
        return reminders;
    }

    private IEnumerable<(DateKind, DateTime)> DueDates(Policy policy)
    {
        // The vehicle record is looked up only for vehicle types that have a registration; a null
        // result leaves out MOT and tax.
        var vehicle = IsVehicle(policy.PolicyType) && policy.Registration != null ? vehicleRepository.GetById(policy.Registration) : null;
        // The array order fixes the order of a product's reminders. Service comes from the
        // product, MOT and tax from the vehicle record.
        var dates = new (DateKind Kind, DateTime? Date)[]
        {
            (DateKind.Expiry, policy.ExpiryDate),
            (DateKind.Service, IsVehicle(policy.PolicyType) ? policy.ServiceExpiryDate : null),
            (DateKind.Mot, vehicle?.MotExpiryDate),
            (DateKind.Tax, vehicle?.TaxDueDate)
        };
        // Null dates are dropped; a home policy with only an expiry yields a single pair.
        return dates.Where(d => d.Date.HasValue).Select(d => (d.Kind, d.Date.Value));
    }

    private DueDateReminderViewModel Skeleton(Policy policy)
    {
        // dated is false, so vehicle placeholders get the Basic reminder types.
        var type = Type(policy.PolicyType, DateKind.Expiry, false);
        // Urgency Loading keeps the placeholder apart on the dashboard, and no DueDate is set. It
        // links to the expiry page for the product type.
        return new DueDateReminderViewModel(Link(policy.PolicyType, DateKind.Expiry), Strings.GetAQuoteCTA,
            Strings.ReminderAddDetailsCallToAction, () => productViewModelFactory.Create(policy))
        {
            Type = type,
            Urgency = Urgency.Loading,
            ReminderTitle = type.GetProductName(),
            SkeletonTitle = type.GetProductName().ToLowerInvariant(),
            Value = Identity(policy)
        };
    }

    private DueDateReminderViewModel Reminder(Policy policy, DateKind kind, DateTime dueDate, bool signedIn)
    {
        var type = Type(policy.PolicyType, kind, true);
        // Compared by calendar day against today. With UrgentWithinDays at 30, a date 31 days away
        // is Low, and one 30 days away or today is High. An expiry 2 days past is CarExpired for
        // any product type, while a past MOT, service or tax date stays High.
        var urgency = dueDate.Date > DateTime.Today.AddDays(UrgentWithinDays) ? Urgency.Low
            : dueDate.Date < DateTime.Today && kind == DateKind.Expiry ? Urgency.CarExpired
            : Urgency.High;
        var link = Link(policy.PolicyType, kind);
        var callToAction = CallToAction(kind);
        Func<ProductBaseViewModel> product = () => productViewModelFactory.Create(policy);
        // Only a vehicle's expiry reminder looks for a quick quote.
        var quote = kind == DateKind.Expiry && IsVehicle(policy.PolicyType) ? LatestQuickQuote(policy.Registration) : null;
        if (quote != null)
        {
            // With a quote, the reminder becomes type Quote with a view-quote button. The cheapest
            // price is the first isolated quote's premium when present, otherwise the lowest
            // premium among the quotes.
            return new VehicleDueDateReminderViewModel(link, Strings.ViewQuote, Strings.ViewDetails, product)
            {
                Type = DueDateReminderType.Quote,
                Urgency = urgency,
                ReminderTitle = type.GetProductName(),
                Value = Identity(policy),
                DueDate = dueDate,
                CheapestAnnualPrice = quote.FirstIsolatedQuickQuote?.AnnualPremium ?? quote.QuickQuotes?.Min(q => q.AnnualPremium),
                UserIsAuthenticated = signedIn,
                TopThreeQuickQuotes = quote
            };
        }
        // Without a quote, the button text comes from the date kind.
        return new DueDateReminderViewModel(link, callToAction, Strings.ViewDetails, product)
        {
            Type = type,
            Urgency = urgency,
            ReminderTitle = type.GetProductName(),
            Value = Identity(policy),
            DueDate = dueDate,
            UserIsAuthenticated = signedIn
        };
    }

    /// <summary>
    /// Registrations match ignoring spaces and case, so "AB12 CDE" matches "ab12cde". The match
    /// with the latest RequestStartTime wins; no match or a null registration gives null.
    /// </summary>
    private TopThreeCarQuickQuotes LatestQuickQuote(string registration)
        => registration == null ? null : quickQuoteRepository.GetAll()
            .Where(q => string.Equals(q.Registration?.Replace(" ", ""), registration.Replace(" ", ""), StringComparison.OrdinalIgnoreCase))
            .OrderByDescending(q => q.RequestStartTime)
            .FirstOrDefault();

    /// <summary>
    /// Tells products apart on the card: the registration for vehicles, the provider otherwise.
    /// </summary>
    private static string Identity(Policy policy) => IsVehicle(policy.PolicyType) ? policy.Registration : policy.Provider;

    /// <summary>
    /// Bike and temporary car cover count as vehicles, so they get service, MOT and tax dates and
    /// quote lookups.
    /// </summary>
    private static bool IsVehicle(PolicyType policyType)
        => policyType is PolicyType.Car or PolicyType.Van or PolicyType.Motorbike or PolicyType.Bike or PolicyType.TemporaryCarInsurance;

    /// <summary>
    /// Expiry falls to the get-a-quote text.
    /// </summary>
    private static string CallToAction(DateKind kind) => kind switch
    {
        DateKind.Mot => Strings.BookAnMot,
        DateKind.Service => Strings.BookAService,
        DateKind.Tax => Strings.TaxYourVehicle,
        _ => Strings.GetAQuoteCTA
    };

    /// <summary>
    /// Energy and broadband go to the partners' pages; everything else to its comparison page.
    /// </summary>
    private WebAboutItem Link(PolicyType policyType, DateKind kind) => (policyType, kind) switch
    {
        (PolicyType.Energy, _) => webAboutItemService.MyProductsEnergyPolicy,
        (PolicyType.Broadband, _) => webAboutItemService.MyProductsBroadbandContract,
        (_, DateKind.Mot) => Page(Strings.BookAnMot, "mot"),
        (_, DateKind.Service) => Page(Strings.BookAService, "car-service"),
        (_, DateKind.Tax) => Page(Strings.TaxYourVehicle, "vehicle-tax"),
        _ => Page(Strings.GetAQuoteCTA, policyType.ToString().ToLowerInvariant() + "-insurance")
    };

    /// <summary>
    /// Link's fallback builds the path from the lowercased type name, so an expiry for
    /// PolicyType.Pet gives "pet-insurance" appended to Site.
    /// </summary>
    private static WebAboutItem Page(string title, string path)
        => new() { Title = title, Url = Site + path, Copyright = string.Empty, ExternalCallToAction = true };

    /// <summary>
    /// Checked top to bottom, so a vehicle's MOT, service and tax kinds match their own types
    /// before the vehicle's catch-all. In that catch-all, dated picks Comprehensive, while a
    /// placeholder gets Basic. Non-vehicle types ignore the kind, and unlisted types give None.
    /// </summary>
    private static DueDateReminderType Type(PolicyType policyType, DateKind kind, bool dated) => (policyType, kind) switch
    {
        (PolicyType.Car or PolicyType.TemporaryCarInsurance, DateKind.Mot) => DueDateReminderType.Car_MOT,
        (PolicyType.Car or PolicyType.TemporaryCarInsurance, DateKind.Service) => DueDateReminderType.Car_Service,
        (PolicyType.Car or PolicyType.TemporaryCarInsurance, DateKind.Tax) => DueDateReminderType.Car_VED,
        (PolicyType.Car or PolicyType.TemporaryCarInsurance, _) => dated ? DueDateReminderType.ComprehensiveCar : DueDateReminderType.BasicCar,
        (PolicyType.Van, DateKind.Mot) => DueDateReminderType.Van_MOT,
        (PolicyType.Van, DateKind.Service) => DueDateReminderType.Van_Service,
        (PolicyType.Van, DateKind.Tax) => DueDateReminderType.Van_VED,
        (PolicyType.Van, _) => dated ? DueDateReminderType.ComprehensiveVan : DueDateReminderType.BasicVan,
        (PolicyType.Motorbike or PolicyType.Bike, DateKind.Mot) => DueDateReminderType.Motorbike_MOT,
        (PolicyType.Motorbike or PolicyType.Bike, DateKind.Service) => DueDateReminderType.Motorbike_Service,
        (PolicyType.Motorbike or PolicyType.Bike, DateKind.Tax) => DueDateReminderType.Motorbike_VED,
        (PolicyType.Motorbike or PolicyType.Bike, _) => dated ? DueDateReminderType.ComprehensiveMotorbike : DueDateReminderType.BasicMotorbike,
        (PolicyType.Home, _) => DueDateReminderType.Home,
        (PolicyType.Pet, _) => DueDateReminderType.Pet,
        (PolicyType.Travel, _) => DueDateReminderType.Travel,
        (PolicyType.Life or PolicyType.Mortgage, _) => DueDateReminderType.Life,
        (PolicyType.Energy, _) => DueDateReminderType.EnergySupplier,
        (PolicyType.Broadband, _) => DueDateReminderType.BroadbandSupplier,
        (PolicyType.Mobile, _) => DueDateReminderType.MobileProvider,
        (PolicyType.BreakdownCover or PolicyType.Breakdown, _) => DueDateReminderType.Breackdown,
        _ => DueDateReminderType.None
    };
}
