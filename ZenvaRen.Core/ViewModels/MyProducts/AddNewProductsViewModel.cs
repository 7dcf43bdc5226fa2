/*
 * Lists the product types the user has not added yet, in Insurance and Household bills groups, and
 * stores each one picked as a new policy holding only an id and a type. The constructor filters
 * the offered types against previousProductsAdded and drops any group left empty.
 * CreateSelectedProductsCommand stores the picks one by one, tracks an analytics event for each
 * with the source, then signals ShouldShowFakeLoadingScreen. CloseCommand only emits ShouldClose.
 */
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.ProductTypes;
using ContainerOf = ZenvaRen.Core.Container.Container;

namespace ZenvaRen.Core.ViewModels.MyProducts;

/// <summary>
/// Where the product list was opened from.
/// </summary>
public enum AddNewProductsSource
{
    /// <summary>
    /// Each name is sent as text in the analytics Type property, so renaming a member changes what
    /// is tracked.
    /// </summary>
    None,
    Onboarding,
    AddProductsPage
}

/// <summary>
/// A titled group of the product types on offer.
/// </summary>
public class ProductTypeViewModelGroup : List<IProductTypeViewModel>
{
    public ProductTypeViewModelGroup(string name, IEnumerable<IProductTypeViewModel> productTypes) : base(productTypes)
    {
        Name = name;
    }

    public string Name { get; }
}

/// <summary>
/// A product category picked while onboarding.
/// </summary>
public class AddNewProductCategoryViewModel
{
}

/// <summary>
/// The list of product types to keep reminders for: each one picked is stored as a product with
/// no details yet, to be filled in later.
/// </summary>
public class AddNewProductsViewModel : NavigationalBaseViewModel
{
    private const string RemindersAddedEvent = "reminders_added";

    private readonly IRepository<Policy> policyRepository;
    private readonly IAnalyticsService analyticsService;
    private readonly AddNewProductsSource source;
    private readonly Subject<Unit> shouldShowFakeLoadingScreen = new();
    private readonly Subject<Unit> shouldClose = new();
    private IList<object> selectedProductTypes = new ObservableCollection<object>();

    /// <summary>
    /// Takes the repository and analytics service from the container for callers that pass no
    /// services.
    /// </summary>
    public AddNewProductsViewModel(AddNewProductsSource addNewProductsSource, List<PolicyType> previousProductsAdded = null)
        : this(ContainerOf.Current.Resolve<IRepository<Policy>>(), ContainerOf.Current.Resolve<IAnalyticsService>(),
            addNewProductsSource, previousProductsAdded)
    {
    }

    public AddNewProductsViewModel(IRepository<Policy> policyRepository, IAnalyticsService analyticsService,
        AddNewProductsSource source, List<PolicyType> previousProductsAdded = null)
    {
        this.policyRepository = policyRepository;
        this.analyticsService = analyticsService;
        this.source = source;
        // Null and an empty list both give false, since null > 0 is false.
        HasAddedProducts = previousProductsAdded?.Count > 0;
        var offered = new IProductTypeViewModel[]
            {
                new CarInsuranceProductTypeViewModel(), new VanInsuranceProductTypeViewModel(), new MotorbikeInsuranceProductTypeViewModel(),
                new HomeInsuranceProductTypeViewModel(), new PetInsuranceProductTypeViewModel(), new TravelInsuranceProductTypeViewModel(),
                new BreakdownCoverProductTypeViewModel(), new EnergyProductTypeViewModel(), new BroadbandProductTypeViewModel(),
                new MobileProductTypeViewModel(), new MortgageProductTypeViewModel()
            }
            .Where(productType => previousProductsAdded?.Contains(productType.PolicyType) != true)
            .ToList();
        // Energy, broadband, mobile and mortgage form the household group; Except puts every other
        // offered type into insurance.
        var household = offered.Where(type => type.PolicyType is PolicyType.Energy or PolicyType.Broadband or PolicyType.Mobile or PolicyType.Mortgage).ToList();
        // Empty groups are dropped, e.g. once all four household types were added only the
        // Insurance group remains.
        ProductTypes = new[]
            {
                new ProductTypeViewModelGroup(Strings.InsuranceGroup, offered.Except(household)),
                new ProductTypeViewModelGroup(Strings.HouseholdGroup, household)
            }
            .Where(group => group.Count > 0)
            .ToList();
        CloseCommand = new BaseCommand(_ => shouldClose.OnNext(Unit.Default));
        CreateSelectedProductsCommand = new BlockingCommand(_ => CreateSelectedProducts());
    }

    public IEnumerable<ProductTypeViewModelGroup> ProductTypes { get; }

    /// <summary>
    /// The picked IProductTypeViewModels.
    /// </summary>
    public IList<object> SelectedProductTypes
    {
        get => selectedProductTypes;
        set => SetProperty(ref selectedProductTypes, value);
    }

    /// <summary>
    /// True when products were added before this list opened.
    /// </summary>
    public bool HasAddedProducts { get; }

    public ICommand CreateSelectedProductsCommand { get; }

    public ICommand CloseCommand { get; }

    /// <summary>
    /// Emits once the picked products are stored.
    /// </summary>
    public IObservable<Unit> ShouldShowFakeLoadingScreen => shouldShowFakeLoadingScreen;

    public IObservable<Unit> ShouldClose => shouldClose;

    private async Task CreateSelectedProducts()
    {
        // Items that are not product types are ignored; with nothing picked it returns without
        // signalling, so the page stays open.
        var picked = SelectedProductTypes.OfType<IProductTypeViewModel>().ToList();
        if (picked.Count == 0)
        {
            return;
        }
        // Each add is awaited before the next; if one throws, later picks are not stored and no
        // loading signal is sent.
        foreach (var productType in picked)
        {
            // A fresh GUID identifies the new product, and its details stay empty until the user
            // adds them.
            await policyRepository.Add(new Policy { Id = Guid.NewGuid().ToString(), PolicyType = productType.PolicyType });
            var properties = productType.PolicyType.GetDefaultTrackingProperties();
            // Sets the Type property to the source's name, e.g. "Onboarding".
            properties[TrackingEvents.GeneralEventProperties.Type] = source.ToString();
            analyticsService.TrackEvent(RemindersAddedEvent, properties);
        }
        // Emitted only after every pick has been stored and tracked.
        shouldShowFakeLoadingScreen.OnNext(Unit.Default);
    }
}
