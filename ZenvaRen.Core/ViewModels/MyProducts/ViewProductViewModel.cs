using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Services;
using ContainerOf = ZenvaRen.Core.Container.Container;

namespace ZenvaRen.Core.ViewModels.MyProducts;

/// <summary>
/// A product's details, each editable, and for a vehicle its record, history and running costs.
/// It follows the stored product, so an edit or renewal shows at once.
/// </summary>
public class ViewProductViewModel : BaseViewModel
{
    private readonly IRepository<Policy> policyRepository;
    private readonly IRepository<Vehicle> vehicleRepository;
    private readonly IFactory<ProductBaseViewModel, Policy> productViewModelFactory;
    private readonly IFactory<VehicleViewModel, Vehicle> vehicleViewModelFactory;
    private readonly Subject<Unit> shouldClose = new();
    private readonly Subject<int> editField = new();
    private readonly Subject<Action> confirmProductDeletion = new();
    private readonly Subject<Vehicle> viewVehicleHistory = new();
    private readonly Subject<Vehicle> viewRunningCosts = new();
    private ProductBaseViewModel productViewModel;
    private VehicleViewModel vehicleViewModel;

    public ViewProductViewModel(ProductBaseViewModel productBaseViewModel)
        : this(productBaseViewModel, ContainerOf.Current.Resolve<IRepository<Policy>>(), ContainerOf.Current.Resolve<IRepository<Vehicle>>(),
            ContainerOf.Current.Resolve<IFactory<ProductBaseViewModel, Policy>>(), ContainerOf.Current.Resolve<IFactory<VehicleViewModel, Vehicle>>())
    {
    }

    public ViewProductViewModel(ProductBaseViewModel productBaseViewModel, IRepository<Policy> policyRepository,
        IRepository<Vehicle> vehicleRepository, IFactory<ProductBaseViewModel, Policy> productViewModelFactory,
        IFactory<VehicleViewModel, Vehicle> vehicleViewModelFactory)
    {
        productViewModel = productBaseViewModel;
        this.policyRepository = policyRepository;
        this.vehicleRepository = vehicleRepository;
        this.productViewModelFactory = productViewModelFactory;
        this.vehicleViewModelFactory = vehicleViewModelFactory;
        CloseCommand = new BaseCommand(_ => shouldClose.OnNext(Unit.Default));
        DeleteProductCommand = new BaseCommand(_ => confirmProductDeletion.OnNext(() => _ = ProductViewModel.Delete()));
        EditFieldCommand = new BaseCommand(step => editField.OnNext(Convert.ToInt32(step)));
        ViewRunningCostsCommand = new BaseCommand(_ => viewRunningCosts.OnNext(VehicleViewModel?.ConvertToModel()));
        ViewVehicleHistoryCommand = new BaseCommand(_ => viewVehicleHistory.OnNext(VehicleViewModel?.ConvertToModel()));
    }

    public ProductBaseViewModel ProductViewModel
    {
        get => productViewModel;
        private set
        {
            SetProperty(ref productViewModel, value);
            OnPropertyChanged(nameof(ProductDataTemplateSource));
        }
    }

    /// <summary>
    /// The product, as the one item of the details list.
    /// </summary>
    public IEnumerable<ProductBaseViewModel> ProductDataTemplateSource => new[] { ProductViewModel };

    /// <summary>
    /// The vehicle's record, once it has been looked up; null otherwise.
    /// </summary>
    public VehicleViewModel VehicleViewModel
    {
        get => vehicleViewModel;
        private set => SetProperty(ref vehicleViewModel, value);
    }

    public ICommand CloseCommand { get; }

    public ICommand DeleteProductCommand { get; }

    /// <summary>
    /// Takes the number of the question to change.
    /// </summary>
    public ICommand EditFieldCommand { get; }

    public ICommand ViewRunningCostsCommand { get; }

    public ICommand ViewVehicleHistoryCommand { get; }

    public IObservable<Unit> ShouldClose => shouldClose;

    public IObservable<int> EditField => editField;

    /// <summary>
    /// Emits the deletion, to run once confirmed.
    /// </summary>
    public IObservable<Action> ConfirmProductDeletion => confirmProductDeletion;

    /// <summary>
    /// Emits the vehicle, or null when it has not been looked up yet.
    /// </summary>
    public IObservable<Vehicle> ViewVehicleHistory => viewVehicleHistory;

    /// <summary>
    /// Emits the vehicle, or null when it has not been looked up yet.
    /// </summary>
    public IObservable<Vehicle> ViewRunningCosts => viewRunningCosts;

    protected override void OnActivated(CompositeDisposable disposables)
    {
        base.OnActivated(disposables);
        var stored = policyRepository.GetByIdObservable(ProductViewModel.Id).Publish().RefCount();
        // The stored copy is shown on every activation: an edit saved on a page above shows when this one is back.
        disposables.Add(stored.Subscribe(policy => ProductViewModel = productViewModelFactory.Create(policy)));
        disposables.Add(stored.StartWith(ProductViewModel.ConvertToModel())
            .Select(policy => policy.Registration)
            .DistinctUntilChanged()
            .Select(registration => registration == null ? Observable.Return<Vehicle>(null) : vehicleRepository.GetByIdObservable(registration).StartWith((Vehicle)null))
            .Switch()
            .Subscribe(vehicle => VehicleViewModel = vehicle == null ? null : vehicleViewModelFactory.Create(vehicle)));
    }
}
