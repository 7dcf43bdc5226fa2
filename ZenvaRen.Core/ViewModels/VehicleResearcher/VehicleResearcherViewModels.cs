/*
 * Holds the vehicle researcher's view models: a search page, a shared base with a tab bar for the
 * history and running costs pages, and the MOT history list. Pages never navigate themselves. Each
 * one raises subject events that its page subscribes to, such as closing, switching tab, opening a
 * link or confirming a removal. The displayed vehicle is swapped as a whole through
 * CreateVehicleViewModel. Running cost recalculation hands its operation to the page through
 * IsRetrying, and the view model also subscribes to that operation's result. Saved state is read
 * fresh from the repositories on each access, not cached.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.RunningCostsCalculator;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.Quotes;

namespace ZenvaRen.Core.ViewModels.VehicleResearcher;

/// <summary>
/// A running costs calculation to wait for.
/// </summary>
public class RunningCostsRetryParameters
{
    /// <summary>
    /// The same operation whose Result the view model subscribes to, so the page and the view model
    /// watch one calculation.
    /// </summary>
    public IMonitorable<RunningCostsAnnualMileageUpdateResult> Monitorable { get; init; }

    /// <summary>
    /// Null to show the operation's own messages.
    /// </summary>
    public IObservable<string> ProgressMessages { get; init; }

    public string InProgressAnalyticsPageName { get; init; }

    public string SuccessMessage { get; init; }

    /// <summary>
    /// Set only by RetryCommand; a recalculation started by changing the mileage leaves it false.
    /// </summary>
    public bool ShouldShowErrorPage { get; init; }

    public RunningCostsMonitorableOperationPayload Payload { get; init; }
}

/// <summary>
/// Base of the two vehicle researcher pages: the vehicle, the tabs between them and closing.
/// </summary>
public abstract class VehicleResearcherViewModel : BaseViewModel
{
    private readonly Subject<Unit> shouldClose = new();
    private readonly Subject<VehicleResearcherSection> shouldSwitchVehicleResearcherSection = new();
    /// <summary>
    /// Builds each VehicleViewModel from a model, which is how updated running costs reach the
    /// page.
    /// </summary>
    private readonly IFactory<VehicleViewModel, Vehicle> vehicleViewModelFactory;
    private VehicleViewModel vehicleViewModel;

    protected VehicleResearcherViewModel(IAppConfig appConfig, IFactory<VehicleViewModel, Vehicle> vehicleViewModelFactory)
    {
        this.vehicleViewModelFactory = vehicleViewModelFactory;
        AppConfig = appConfig;
        CloseCommand = new BaseCommand(_ => shouldClose.OnNext(Unit.Default));
        SwitchToRunningCostsCommand = new NamedCommand(Strings.PageTitleRunningCosts, _ => Switch(VehicleResearcherSection.RunningCosts));
        // The running costs page opens the history with the valuation section.
        SwitchToVehicleHistoryCommand = new NamedCommand(Strings.VehicleHistoryTab, _ => Switch(VehicleResearcherSection.VehicleValuation));
        // The tab bar lists the history first and the running costs second.
        TabBarCommands = new List<NamedCommand> { SwitchToVehicleHistoryCommand, SwitchToRunningCostsCommand };
    }

    public VehicleViewModel VehicleViewModel
    {
        get => vehicleViewModel;
        private set => SetProperty(ref vehicleViewModel, value);
    }

    public BaseCommand CloseCommand { get; }

    public IList<NamedCommand> TabBarCommands { get; }

    public NamedCommand SwitchToRunningCostsCommand { get; }

    public NamedCommand SwitchToVehicleHistoryCommand { get; }

    public IObservable<Unit> ShouldClose => shouldClose;

    public IObservable<VehicleResearcherSection> ShouldSwitchVehicleResearcherSection => shouldSwitchVehicleResearcherSection;

    protected IAppConfig AppConfig { get; }

    /// <summary>
    /// Replaces the whole view model and raises a change for VehicleViewModel, so bindings to its
    /// members update together.
    /// </summary>
    public void CreateVehicleViewModel(Vehicle vehicle) => VehicleViewModel = vehicleViewModelFactory.Create(vehicle);

    /// <summary>
    /// The section is remembered, so the researcher opens on it next time.
    /// </summary>
    private void Switch(VehicleResearcherSection section)
    {
        // The section is stored before the event is raised, so a subscriber that reads the config
        // sees the new section.
        AppConfig.VehicleResearcherSection = section;
        shouldSwitchVehicleResearcherSection.OnNext(section);
    }
}

/// <summary>
/// A vehicle's running costs. A new annual mileage calculates them again (saving them to the
/// vehicle when the user saved it), as does a retry after a failed calculation.
/// </summary>
public class RunningCostsVehicleResearcherViewModel : VehicleResearcherViewModel
{
    /// <summary>
    /// Passed to the page as the analytics page name while a calculation runs.
    /// </summary>
    private const string InProgressPageName = "Running Costs In Progress";

    private readonly IMonitorableFactory<RunningCostsMonitorableOperationPayload, string, RunningCostsAnnualMileageUpdateResult> runningCostsAnnualMileageUpdateMonitorableFactory;
    /// <summary>
    /// Used instead of the other factory when the vehicle is in the vehicle repository, which is
    /// how saved vehicles get their new costs written back.
    /// </summary>
    private readonly IMonitorableFactory<RunningCostsMonitorableOperationPayload, string, RunningCostsAnnualMileageUpdateResult> writeRunningCostsAnnualMileageUpdateMonitorableFactory;
    private readonly IRepository<Vehicle> vehicleRepository;
    private readonly Subject<WebAboutItem> openUrl = new();
    private readonly Subject<string> getQuote = new();
    private readonly Subject<RunningCostsRetryParameters> isRetrying = new();
    /// <summary>
    /// Assigning a new subscription disposes the previous one, so only the latest calculation can
    /// replace the vehicle; a result that arrives late from an earlier mileage is dropped.
    /// </summary>
    private readonly SerialDisposable calculation = new();

    public RunningCostsVehicleResearcherViewModel(
        IMonitorableFactory<RunningCostsMonitorableOperationPayload, string, RunningCostsAnnualMileageUpdateResult> runningCostsAnnualMileageUpdateMonitorableFactory,
        IMonitorableFactory<RunningCostsMonitorableOperationPayload, string, RunningCostsAnnualMileageUpdateResult> writeRunningCostsAnnualMileageUpdateMonitorableFactory,
        IRepository<Vehicle> vehicleRepository, IAppConfig appConfig, IFactory<VehicleViewModel, Vehicle> vehicleViewModelFactory)
        : base(appConfig, vehicleViewModelFactory)
    {
        this.runningCostsAnnualMileageUpdateMonitorableFactory = runningCostsAnnualMileageUpdateMonitorableFactory;
        this.writeRunningCostsAnnualMileageUpdateMonitorableFactory = writeRunningCostsAnnualMileageUpdateMonitorableFactory;
        this.vehicleRepository = vehicleRepository;
        // Only a retry asks for the error page; a mileage change passes false.
        RetryCommand = new NamedCommand(Strings.TryAgain, _ => Calculate(showErrorPage: true));
        GetFullQuoteCommand = new NamedCommand(Strings.IPGetFullQuote, _ => openUrl.OnNext(QuoteLinks.ForProduct(PolicyType.Car)));
        // Emits the registration of the vehicle shown at the moment of the tap.
        GetQuickQuoteCommand = new NamedCommand(Strings.GetAQuickQuote, _ => getQuote.OnNext(VehicleViewModel.Registration));
        SearchMotsCommand = new NamedCommand(Strings.SearchMots, _ => openUrl.OnNext(VehicleResearcherLinks.MotCentres));
        BookServiceCommand = new NamedCommand(Strings.BookService, _ => openUrl.OnNext(VehicleResearcherLinks.BookService));
        GetFinanceQuoteCommand = new NamedCommand(Strings.GetFinanceQuote, _ => openUrl.OnNext(VehicleResearcherLinks.CarFinance));
    }

    /// <summary>
    /// The mileage the costs are for; changing it calculates them again.
    /// </summary>
    public int CurrentlySelectedAnnualMileage
    {
        // The mileage is kept in the app config, not in this object, so it survives to the next
        // researcher page and the getter reads it again each time.
        get => AppConfig.RunningCostsMileagePickerSelectedOption;
        set
        {
            // Picking the mileage that is already selected starts no calculation.
            if (AppConfig.RunningCostsMileagePickerSelectedOption != value)
            {
                AppConfig.RunningCostsMileagePickerSelectedOption = value;
                OnPropertyChanged();
                Calculate(showErrorPage: false);
            }
        }
    }

    public NamedCommand RetryCommand { get; }

    public NamedCommand GetFullQuoteCommand { get; }

    public NamedCommand GetQuickQuoteCommand { get; }

    public NamedCommand SearchMotsCommand { get; }

    public NamedCommand BookServiceCommand { get; }

    public NamedCommand GetFinanceQuoteCommand { get; }

    public IObservable<WebAboutItem> OpenUrl => openUrl;

    /// <summary>
    /// Emits the registration to quick-quote.
    /// </summary>
    public IObservable<string> GetQuote => getQuote;

    /// <summary>
    /// Emits each calculation started, for the page to wait on.
    /// </summary>
    public IObservable<RunningCostsRetryParameters> IsRetrying => isRetrying;

    private void Calculate(bool showErrorPage)
    {
        // Takes the vehicle as it is now; the result is applied to a clone of this model, even if
        // the page shows another one by then.
        var vehicle = VehicleViewModel.ConvertToModel();
        var payload = new RunningCostsMonitorableOperationPayload
        {
            VehicleRegistration = vehicle.Registration,
            AnnualMileage = CurrentlySelectedAnnualMileage
        };
        // Whether the vehicle is saved decides the factory: found by registration means the write
        // variant, otherwise the one that only calculates.
        var factory = vehicleRepository.GetById(vehicle.Registration) != null
            ? writeRunningCostsAnnualMileageUpdateMonitorableFactory
            : runningCostsAnnualMileageUpdateMonitorableFactory;
        var monitorable = factory.GetOrCreate(payload);
        // The empty error handler keeps a failed calculation from throwing out of this
        // subscription; the page gets the same monitorable below and handles failure from it.
        calculation.Disposable = monitorable.Result.Subscribe(result =>
        {
            // Only RunningCosts changes on the clone; everything else is carried over from the
            // vehicle taken at the start.
            var updated = vehicle.Clone();
            updated.RunningCosts = result.RunningCosts;
            CreateVehicleViewModel(updated);
        }, _ => { });
        // Raised after subscribing, so the view model is already listening when the page starts
        // waiting; ProgressMessages stays null, so the operation's own messages show.
        isRetrying.OnNext(new RunningCostsRetryParameters
        {
            Monitorable = monitorable,
            InProgressAnalyticsPageName = InProgressPageName,
            SuccessMessage = Strings.RunningCostsUpdated,
            ShouldShowErrorPage = showErrorPage,
            Payload = payload
        });
    }
}

/// <summary>
/// A vehicle's record and recent MOTs; the vehicle can be saved to, or removed from, the user's
/// products.
/// </summary>
public class VehicleHistoryVehicleResearcherViewModel : VehicleResearcherViewModel
{
    private readonly IRepository<Policy> policyRepository;
    private readonly IRepository<Vehicle> vehicleRepository;
    private readonly Subject<WebAboutItem> shouldGetVehicleValuation = new();
    private readonly Subject<Unit> shouldGetFullMotHistory = new();
    /// <summary>
    /// Carries the removal action itself, so nothing is removed unless the page invokes it.
    /// </summary>
    private readonly Subject<Action> shouldOpenDeleteFromMyProductsConfirmation = new();

    public VehicleHistoryVehicleResearcherViewModel(IRepository<Policy> policyRepository, IRepository<Vehicle> vehicleRepository,
        IAppConfig appConfig, IFactory<VehicleViewModel, Vehicle> vehicleViewModelFactory)
        : base(appConfig, vehicleViewModelFactory)
    {
        this.policyRepository = policyRepository;
        this.vehicleRepository = vehicleRepository;
        GetFullMotHistoryCommand = new BaseCommand(_ => shouldGetFullMotHistory.OnNext(Unit.Default));
        // The link is built when the command runs, from the registration shown then.
        GetVehicleValuationCommand = new BaseCommand(_ => shouldGetVehicleValuation.OnNext(VehicleResearcherLinks.Valuation(VehicleViewModel.Registration)));
    }

    public ICommand GetFullMotHistoryCommand { get; }

    public ICommand GetVehicleValuationCommand { get; }

    /// <summary>
    /// Recomputed on every read and cut off relative to today: a test exactly two years before
    /// today counts, and one a day earlier does not. A missing vehicle or missing MOT data gives an
    /// empty list.
    /// </summary>
    public IEnumerable<MotViewModel> MotsWithinLastTwoYears
        => VehicleViewModel?.MotData?.Where(mot => mot.TestDate >= DateTime.Today.AddYears(-2)).ToList() ?? new List<MotViewModel>();

    public bool IsMotDataAvailableForLastTwoYears => MotsWithinLastTwoYears.Any();

    /// <summary>
    /// True while one of the user's vehicle products has this registration. Unticking asks first.
    /// </summary>
    public bool IsSavedToMyProducts
    {
        // Queries the policy repository on every read; no saved state is held here.
        get => SavedProducts.Any();
        set
        {
            // A binding writing back the current state does nothing.
            if (value == IsSavedToMyProducts)
            {
                return;
            }
            if (value)
            {
                // Runs without being awaited; Save raises the change itself once the policy is
                // added.
                _ = Save();
            }
            else
            {
                // Stays ticked until the removal is confirmed.
                OnPropertyChanged();
                // The action runs Remove without awaiting it; if the page never invokes it, the
                // product stays saved.
                shouldOpenDeleteFromMyProductsConfirmation.OnNext(() => _ = Remove());
            }
        }
    }

    public IObservable<WebAboutItem> ShouldGetVehicleValuation => shouldGetVehicleValuation;

    public IObservable<Unit> ShouldGetFullMotHistory => shouldGetFullMotHistory;

    /// <summary>
    /// Emits the removal, to run once confirmed.
    /// </summary>
    public IObservable<Action> ShouldOpenDeleteFromMyProductsConfirmation => shouldOpenDeleteFromMyProductsConfirmation;

    /// <summary>
    /// The pattern and its or cases bind tighter than &amp;&amp;, so a policy matches when its type
    /// is one of the four vehicle kinds and its registration equals the shown one, ignoring case.
    /// </summary>
    private IEnumerable<Policy> SavedProducts => policyRepository.GetAll()
        .Where(policy => policy.PolicyType is PolicyType.Car or PolicyType.Van or PolicyType.Motorbike or PolicyType.Bike
            && string.Equals(policy.Registration, VehicleViewModel?.Registration, StringComparison.OrdinalIgnoreCase));

    protected override void OnActivated(CompositeDisposable disposables)
    {
        base.OnActivated(disposables);
        // Refreshes the toggle whenever the policies change, including through other pages.
        disposables.Add(policyRepository.GetAllObservable().Subscribe(_ => OnPropertyChanged(nameof(IsSavedToMyProducts))));
    }

    /// <summary>
    /// Saved as a product of the vehicle's kind (category L is a motorbike, N a van), with the
    /// vehicle's record for its MOT and tax reminders.
    /// </summary>
    private async Task Save()
    {
        var vehicle = VehicleViewModel.ConvertToModel();
        // The category is upper-cased first, so a lower-case code counts too: "l3e" gives
        // Motorbike, "N1" gives Van, and "M1" or a missing value gives Car.
        var category = vehicle.TypeApproval?.ToUpperInvariant() ?? string.Empty;
        var policyType = category.StartsWith('L') ? PolicyType.Motorbike : category.StartsWith('N') ? PolicyType.Van : PolicyType.Car;
        // The vehicle record is stored before the policy is added, so it is already there when the
        // policy appears.
        await vehicleRepository.Upsert(vehicle);
        await policyRepository.Add(new Policy { Id = Guid.NewGuid().ToString(), PolicyType = policyType, Registration = vehicle.Registration });
        OnPropertyChanged(nameof(IsSavedToMyProducts));
    }

    private async Task Remove()
    {
        // The list is copied first, because SavedProducts queries the repository again on every
        // read; every matching policy is removed, duplicates included.
        foreach (var policy in SavedProducts.ToList())
        {
            await policyRepository.Remove(policy);
        }
        OnPropertyChanged(nameof(IsSavedToMyProducts));
    }
}

/// <summary>
/// MOT tests of one year.
/// </summary>
public class MotYearGroup : List<MotViewModel>
{
    /// <summary>
    /// The list is the group's tests and Name is its heading.
    /// </summary>
    public MotYearGroup(string name, IEnumerable<MotViewModel> mots) : base(mots)
    {
        Name = name;
    }

    public string Name { get; }
}

/// <summary>
/// All of a vehicle's MOT tests, by year, newest first.
/// </summary>
public class MotHistoryViewModel : BaseViewModel
{
    private readonly Subject<Unit> goBack = new();

    public MotHistoryViewModel(VehicleViewModel vehicleViewModel)
    {
        VehicleViewModel = vehicleViewModel;
        GoBackCommand = new BaseCommand(_ => goBack.OnNext(Unit.Default));
        // Sorting before grouping is enough: GroupBy keeps keys in order of first appearance and
        // tests in input order. Tests from two years, for example, give the later year first, each
        // with its newest test first. Missing MOT data gives no groups.
        MotData = (vehicleViewModel.MotData ?? new List<MotViewModel>())
            .OrderByDescending(mot => mot.TestDate)
            .GroupBy(mot => mot.TestDate.Year)
            .Select(year => new MotYearGroup(year.Key.ToString(), year))
            .ToList();
    }

    public VehicleViewModel VehicleViewModel { get; }

    public IList<MotYearGroup> MotData { get; }

    public ICommand GoBackCommand { get; }

    public IObservable<Unit> GoBack => goBack;
}

/// <summary>
/// Looks a registration up; the vehicles researched recently and the saved ones are offered.
/// </summary>
public class VehicleResearcherSearchPageViewModel : NavigationalBaseViewModel
{
    private readonly IRepository<Vehicle> vehicleResearcherRepository;
    private readonly Subject<string> shouldSearch = new();
    private IList<Vehicle> recentVehicles;

    public VehicleResearcherSearchPageViewModel(IRepository<Vehicle> vehicleResearcherRepository)
    {
        this.vehicleResearcherRepository = vehicleResearcherRepository;
        // A string parameter, from a tapped recent vehicle, replaces the typed value first; any
        // other parameter, null included, searches what was typed.
        SearchCommand = new NamedCommand(Strings.Search, registration =>
        {
            if (registration is string picked)
            {
                Registration.Value = picked;
            }
            // Once this shows an error, every later edit checks the rule again, so the error
            // clears while the user types.
            Registration.Validate();
            if (Registration.IsValid)
            {
                // The rule runs on the raw text, but the search gets it without spaces and
                // upper-cased: "ab12 cde" becomes "AB12CDE".
                shouldSearch.OnNext(Registration.Value.Replace(" ", "").ToUpperInvariant());
            }
        });
    }

    public ValidatingValue<string> Registration { get; } = new(FormRules.IsRegistration, Strings.EnterAValidRegistration)
    {
        FormLabel = Strings.RegistrationEntryTitle,
        FormPlaceholder = Strings.EnterRegistration
    };

    /// <summary>
    /// The last vehicles researched, most recent first.
    /// </summary>
    public IList<Vehicle> RecentVehicles
    {
        get => recentVehicles;
        private set => SetProperty(ref recentVehicles, value);
    }

    /// <summary>
    /// Takes a recent registration, or none to use the one typed in.
    /// </summary>
    public NamedCommand SearchCommand { get; }

    /// <summary>
    /// Emits the registration to look up.
    /// </summary>
    public IObservable<string> ShouldSearch => shouldSearch;

    /// <summary>
    /// Puts a vehicle found by a search first among the recent ones.
    /// </summary>
    public Task Researched(Vehicle vehicle) => vehicleResearcherRepository.Add(vehicle);

    protected override void OnActivated(CompositeDisposable disposables)
    {
        base.OnActivated(disposables);
        // Each emission of the repository replaces the whole list, so the page follows additions
        // made through Researched.
        disposables.Add(vehicleResearcherRepository.GetAllObservable().Subscribe(vehicles => RecentVehicles = vehicles));
    }
}
