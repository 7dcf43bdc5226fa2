using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Core.ViewModels.Dashboard;

/// <summary>
/// The reminders tab: every reminder of the stored products by due date, then the products whose
/// dates are still to be added. Rebuilt whenever the products, vehicles or quick quotes change.
/// </summary>
public class RemindersViewModel : BaseViewModel
{
    private readonly IRepository<Policy> policyRepository;
    private readonly IRepository<Vehicle> vehicleRepository;
    private readonly IRepository<TopThreeCarQuickQuotes> quickQuoteRepository;
    private readonly IFactory<List<DueDateReminderViewModel>, List<Policy>> reminderFactory;
    private readonly Subject<Unit> shouldGoToAddNewProductsPage = new();
    private IList<DueDateReminderViewModel> reminders = [];

    public RemindersViewModel(IRepository<Policy> policyRepository, IRepository<Vehicle> vehicleRepository,
        IRepository<TopThreeCarQuickQuotes> quickQuoteRepository, IFactory<List<DueDateReminderViewModel>, List<Policy>> reminderFactory)
    {
        this.policyRepository = policyRepository;
        this.vehicleRepository = vehicleRepository;
        this.quickQuoteRepository = quickQuoteRepository;
        this.reminderFactory = reminderFactory;
        AddRemindersCommand = new NamedCommand(Strings.AddRemindersButtonLabel, _ => shouldGoToAddNewProductsPage.OnNext(Unit.Default));
    }

    public IObservable<Unit> ShouldGoToAddNewProductsPage => shouldGoToAddNewProductsPage;

    public NamedCommand AddRemindersCommand { get; }

    /// <summary>
    /// Active while shown, so their cards react to them.
    /// </summary>
    public IList<DueDateReminderViewModel> Reminders
    {
        get => reminders;
        private set => SetProperty(ref reminders, value);
    }

    protected override void OnActivated(CompositeDisposable disposables)
    {
        disposables.Add(policyRepository.GetAllObservable()
            .CombineLatest(vehicleRepository.GetAllObservable(), quickQuoteRepository.GetAllObservable(), (policies, _, _) => policies)
            .Subscribe(policies => Replace(reminderFactory.Create(policies.ToList())
                .OrderBy(reminder => reminder.Urgency == Urgency.Loading).ThenBy(reminder => reminder.DueDate).ToList())));
        disposables.Add(Disposable.Create(() => Replace([])));
    }

    private void Replace(List<DueDateReminderViewModel> next)
    {
        foreach (var reminder in Reminders)
        {
            reminder.Dispose();
        }
        // Activated once shown: a card subscribes to its reminder when its IsActive turns true.
        Reminders = next;
        next.ForEach(reminder => reminder.Activate());
    }
}
