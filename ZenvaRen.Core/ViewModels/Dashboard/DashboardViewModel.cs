/*
 * Builds the home tab's state from the stored products. While active, it recombines the product,
 * vehicle and quick-quote streams and asks the reminder factory for reminders. It keeps the urgent
 * dated reminders plus the undated placeholders, works out which prompt applies and which
 * price-comparison offers to show, then emits ReminderUpdateAttempted. Navigation is not done
 * here: commands push into subjects that the page subscribes to. Shown reminders are activated
 * when they arrive and disposed when replaced or when the view model is disposed.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.Tools;
using ZenvaRen.Core.Web;

namespace ZenvaRen.Core.ViewModels.Dashboard;

/// <summary>
/// The home tab: the reminders that need attention, the tools and other ways to save. The
/// reminders are rebuilt whenever the stored products, vehicles or quick quotes change.
/// </summary>
public class DashboardViewModel : BaseViewModel
{
    private readonly IRepository<Policy> policyRepository;
    private readonly IRepository<Vehicle> vehicleRepository;
    private readonly IRepository<TopThreeCarQuickQuotes> quickQuoteRepository;
    /// <summary>
    /// Builds reminders from the whole product list; Refresh filters and sorts what it returns.
    /// </summary>
    private readonly IFactory<List<DueDateReminderViewModel>, List<Policy>> reminderFactory;
    private readonly IUserRepository userRepository;
    private readonly IAnalyticsService analyticsService;
    private readonly WebAboutItemService webAboutItemService;
    /// <summary>
    /// Each subject below is pushed by a command or by Refresh and exposed read-only through its
    /// IObservable property. Nothing here completes them, so page subscriptions end only when the
    /// page disposes them.
    /// </summary>
    private readonly Subject<Unit> shouldGoToAddNewProductsPage = new();
    private readonly Subject<Unit> shouldGoToMyProductsPage = new();
    private readonly Subject<WebAboutItem> openUrl = new();
    private readonly Subject<Unit> reminderUpdateAttempted = new();
    private readonly Subject<Unit> goToVehicleResearcherPage = new();
    private readonly Subject<Unit> goToQuickQuote = new();
    /// <summary>
    /// Null until the first refresh; ReplaceReminders treats null as no reminders.
    /// </summary>
    private IEnumerable<DueDateReminderViewModel> sortedReminders;
    private DashboardProductState dashboardProductState;
    private IList<MoreWaysToSaveCardViewModel> moreWaysToSaveCards;
    private string welcomeTitle;

    public DashboardViewModel(IRepository<Policy> policyRepository, IRepository<Vehicle> vehicleRepository,
        IRepository<TopThreeCarQuickQuotes> quickQuoteRepository, IFactory<List<DueDateReminderViewModel>, List<Policy>> reminderFactory,
        IUserRepository userRepository, IAnalyticsService analyticsService, WebAboutItemService webAboutItemService)
    {
        this.policyRepository = policyRepository;
        this.vehicleRepository = vehicleRepository;
        this.quickQuoteRepository = quickQuoteRepository;
        this.reminderFactory = reminderFactory;
        this.userRepository = userRepository;
        this.analyticsService = analyticsService;
        this.webAboutItemService = webAboutItemService;
        GoToAddNewProductsPageCommand = new NamedCommand(Strings.DashboardPromptNoRemindersAddedCallToAction,
            _ => shouldGoToAddNewProductsPage.OnNext(Unit.Default));
        GoToMyPoliciesCommand = new NamedCommand(Strings.DashboardPromptUrgentRemindersOnlyCallToAction,
            _ => shouldGoToMyProductsPage.OnNext(Unit.Default));
        GoToQuickQuoteCommand = new NamedCommand(Strings.ToolsQuickQuote, _ => goToQuickQuote.OnNext(Unit.Default));
        // The parameter must be a WebAboutItem; any other object makes the cast throw before
        // anything is emitted.
        ExternalWhatsNewNavigationCommand = new BaseCommand(item => openUrl.OnNext((WebAboutItem)item));
        // Fixed at construction. The two web tools take their titles from their web items, the
        // other two from strings.
        Tools =
        [
            new ToolViewModel(ToolVariants.QuickQuotes, Strings.ToolsQuickQuote, Strings.ToolsQuickQuoteDescription, GoToQuickQuoteCommand),
            new ToolViewModel(ToolVariants.VehicleCheck, Strings.ToolsVehicleCheck, Strings.ToolsVehicleCheckDescription,
                new BaseCommand(_ => goToVehicleResearcherPage.OnNext(Unit.Default))),
            WebTool(ToolVariants.FuelPrices, webAboutItemService.Petrol, Strings.ToolsFuelPricesDescription),
            WebTool(ToolVariants.ChargingpointLocator, webAboutItemService.EvChargingPoints, Strings.ToolsEvChargingPointsDescription)
        ];
    }

    public IObservable<Unit> ShouldGoToAddNewProductsPage => shouldGoToAddNewProductsPage;

    public IObservable<Unit> ShouldGoToMyProductsPage => shouldGoToMyProductsPage;

    public IObservable<WebAboutItem> OpenUrl => openUrl;

    /// <summary>
    /// Emits after each rebuild of the reminders; the page answers with UpdateReminders.
    /// </summary>
    public IObservable<Unit> ReminderUpdateAttempted => reminderUpdateAttempted;

    public IObservable<Unit> GoToVehicleResearcherPage => goToVehicleResearcherPage;

    public IObservable<Unit> GoToQuickQuote => goToQuickQuote;

    public string WelcomeTitle
    {
        get => welcomeTitle;
        private set => SetProperty(ref welcomeTitle, value);
    }

    /// <summary>
    /// The reminders due within DueDateReminderFactory.UrgentWithinDays (overdue ones first, then
    /// by date), followed by the products whose dates are still to be added.
    /// </summary>
    public IEnumerable<DueDateReminderViewModel> SortedReminders
    {
        get => sortedReminders;
        private set => SetProperty(ref sortedReminders, value);
    }

    public DashboardProductState DashboardProductState
    {
        get => dashboardProductState;
        private set => SetProperty(ref dashboardProductState, value);
    }

    public IEnumerable<ToolViewModel> Tools { get; }

    /// <summary>
    /// Offers for the products the user has not added.
    /// </summary>
    public IList<MoreWaysToSaveCardViewModel> MoreWaysToSaveCards
    {
        get => moreWaysToSaveCards;
        private set => SetProperty(ref moreWaysToSaveCards, value);
    }

    public ICommand GoToAddNewProductsPageCommand { get; }

    public NamedCommand GoToMyPoliciesCommand { get; }

    /// <summary>
    /// Same instance as GoToMyPoliciesCommand, exposed as a plain ICommand.
    /// </summary>
    public ICommand GoToMyProductsPageCommand => GoToMyPoliciesCommand;

    public NamedCommand GoToQuickQuoteCommand { get; }

    /// <summary>
    /// Opens the web page given as the parameter.
    /// </summary>
    public ICommand ExternalWhatsNewNavigationCommand { get; }

    /// <summary>
    /// Emits once, after the next rebuild of the reminders.
    /// </summary>
    public IObservable<Unit> WaitUntilAfterDataRefresh() => reminderUpdateAttempted.Take(1);

    /// <summary>
    /// Tracks the dashboard view, tagged with the prompt the page shows.
    /// </summary>
    public void UpdateReminders(bool addProductsPromptVisible, bool addDetailsPromptVisible, bool goToMyProductsPromptVisible)
    {
        // Stays empty when neither add prompt is visible. When both are visible, the no-products
        // tag wins; with only the details prompt, Subviews is NoDetailsAdded.
        var properties = new Dictionary<string, object>();
        if (addProductsPromptVisible || addDetailsPromptVisible)
        {
            properties[TrackingEvents.GeneralEventProperties.Subviews] = addProductsPromptVisible
                ? TrackingEvents.Dashboard.EventProperties.NoProductsAdded
                : TrackingEvents.Dashboard.EventProperties.NoDetailsAdded;
        }
        analyticsService.TrackView(TrackingEvents.Dashboard.ScreenViews.Dashboard, properties);
    }

    protected override void OnActivated(CompositeDisposable disposables)
    {
        // A missing user or a blank first name falls back to the plain welcome text.
        var user = userRepository.GetCurrent();
        WelcomeTitle = string.IsNullOrWhiteSpace(user?.FirstName) ? Strings.Welcome : string.Format(Strings.WelcomeName, user.FirstName);
        // CombineLatest waits until all three repositories have emitted once, then reruns Refresh
        // on every later emission from any of them. The selector keeps only the policies, so a
        // vehicle or quick-quote change just triggers a rebuild from the latest policy list.
        disposables.Add(policyRepository.GetAllObservable()
            .CombineLatest(vehicleRepository.GetAllObservable(), quickQuoteRepository.GetAllObservable(), (policies, _, _) => policies)
            .Subscribe(Refresh));
        // On Dispose this disposes the shown reminders and leaves SortedReminders empty, so the
        // next activation starts from nothing.
        disposables.Add(Disposable.Create(() => ReplaceReminders([])));
    }

    private void Refresh(IList<Policy> policies)
    {
        // The factory gets a new list, not the repository's list itself.
        var reminders = reminderFactory.Create(policies.ToList());
        // Loading marks placeholders for products without an expiry; they are counted apart from
        // the dated reminders.
        var dated = reminders.Where(r => r.Urgency != Urgency.Loading).ToList();
        // Low means due beyond the urgent window, so those are left off the dashboard. Overdue
        // reminders sort first because their dates are earliest.
        var urgent = dated.Where(r => r.Urgency != Urgency.Low).OrderBy(r => r.DueDate);
        // Placeholders follow the urgent reminders, in factory order. Example: Low due in 40 days,
        // High due in 10 days, CarExpired 3 days ago and one Loading give CarExpired, High,
        // Loading.
        ReplaceReminders(urgent.Concat(reminders.Where(r => r.Urgency == Urgency.Loading)).ToList());
        // Checked in order: no products at all; products but nothing dated; some dated reminder
        // hidden as Low; otherwise every dated reminder is shown. The example above gives
        // UrgentRemindersOnly.
        DashboardProductState = policies.Count == 0 ? DashboardProductState.NoRemindersAdded
            : dated.Count == 0 ? DashboardProductState.NoReminderDatesAdded
            : dated.Any(r => r.Urgency == Urgency.Low) ? DashboardProductState.UrgentRemindersOnly
            : DashboardProductState.NoProblemAreas;
        // One card for each offer whose product type no policy has. With no policies both cards
        // appear; with an energy policy only the broadband card does. Each card's command opens
        // that offer's page.
        MoreWaysToSaveCards = new[]
            {
                (PolicyType.Energy, webAboutItemService.MyProductsEnergyPolicy, Strings.MoreWaysToSaveEnergy),
                (PolicyType.Broadband, webAboutItemService.MyProductsBroadbandContract, Strings.MoreWaysToSaveBroadband)
            }
            .Where(offer => policies.All(p => p.PolicyType != offer.Item1))
            .Select(offer => new MoreWaysToSaveCardViewModel(offer.Item1, offer.Item2, offer.Item3,
                new NamedCommand(Strings.CompareDeals, _ => openUrl.OnNext(offer.Item2))))
            .ToList();
        // Emitted last, so subscribers see the reminders, state and cards already updated.
        reminderUpdateAttempted.OnNext(Unit.Default);
    }

    /// <summary>
    /// The reminders shown are active, so their cards react to them.
    /// </summary>
    private void ReplaceReminders(List<DueDateReminderViewModel> reminders)
    {
        // The previous set is disposed before the property changes.
        foreach (var reminder in SortedReminders ?? [])
        {
            reminder.Dispose();
        }
        SortedReminders = reminders;
        // Activated only after the property is set, so the reminders shown are the ones running.
        reminders.ForEach(reminder => reminder.Activate());
    }

    /// <summary>
    /// The tool takes the web item's title, and its command opens that item.
    /// </summary>
    private ToolViewModel WebTool(ToolVariants toolType, WebAboutItem item, string description)
        => new(toolType, item.Title, description, new BaseCommand(_ => openUrl.OnNext(item)));
}

/// <summary>
/// An offer to compare prices for a product the user has not added.
/// </summary>
public class MoreWaysToSaveCardViewModel
{
    /// <summary>
    /// Copies the title and disclaimer out of the web item; the item itself is not kept.
    /// </summary>
    public MoreWaysToSaveCardViewModel(PolicyType policyType, WebAboutItem item, string subcopy, NamedCommand command)
    {
        PolicyType = policyType;
        Title = item.Title;
        Disclaimer = item.Disclaimer;
        Subcopy = subcopy;
        Command = command;
    }

    public string Title { get; }

    /// <summary>
    /// HTML.
    /// </summary>
    public string Subcopy { get; }

    public string Disclaimer { get; }

    public PolicyType PolicyType { get; }

    public NamedCommand Command { get; }
}
