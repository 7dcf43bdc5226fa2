using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Core.ViewModels.Samples;

/// <summary>
/// A gallery page whose buttons each open the page of one component type.
/// </summary>
public class SampleComponentsViewModel : NavigationalBaseViewModel
{
    private readonly Subject<ComponentType> shouldGoToSampleComponentSubPage = new();

    public SampleComponentsViewModel()
    {
        GoToSampleComponentSubPageCommand = new BaseCommand(type => shouldGoToSampleComponentSubPage.OnNext((ComponentType)type));
    }

    public IObservable<ComponentType> ShouldGoToSampleComponentSubPage => shouldGoToSampleComponentSubPage;

    public ICommand GoToSampleComponentSubPageCommand { get; }
}

/// <summary>
/// The quote card gallery: one page per kind of quote.
/// </summary>
public class SampleCardsQuotesPageViewModel : SampleComponentsViewModel
{
}

/// <summary>
/// The card galleries: cards whose call to action opens a web page, and buttons that open the
/// reminder cards of a product.
/// </summary>
public class SampleCardsPageViewModel : NavigationalBaseViewModel
{
    private readonly Subject<WebAboutItem> goToCTA = new();
    private readonly Subject<PolicyType> goToReminderType = new();

    public SampleCardsPageViewModel()
    {
        GoToCTACommand = new NamedCommand(Strings.GetAQuoteCTA, _ => goToCTA.OnNext(WebLinks.Faqs));
        GoToReminderTypeCommand = new BaseCommand(type => goToReminderType.OnNext((PolicyType)type));
    }

    public IObservable<WebAboutItem> GoToCTA => goToCTA;

    public NamedCommand GoToCTACommand { get; }

    public IObservable<PolicyType> GoToReminderType => goToReminderType;

    public ICommand GoToReminderTypeCommand { get; }

    public IEnumerable<string> RegDetail { get; } = [Strings.RemindersFormTitleRegistration, "AB12 CDE"];

    public IEnumerable<string> GenericDetail { get; } = [Strings.RemindersQuestionPolicyExpiryDate, Strings.NotAdded];
}

/// <summary>
/// Buttons in their loading state: each command shows the spinner for two seconds.
/// </summary>
public class SampleButtonsPageViewModel : NavigationalBaseViewModel
{
    private bool isLoading;

    public SampleButtonsPageViewModel()
    {
        LoadCommand = new NamedCommand(Strings.GetAQuoteCTA, async _ => await Load(), _ => !IsLoading);
        LoadMoreCommand = new BaseCommand(async _ => await Load());
    }

    public NamedCommand LoadCommand { get; }

    public ICommand LoadMoreCommand { get; }

    public bool IsLoading
    {
        get => isLoading;
        private set
        {
            SetProperty(ref isLoading, value);
            LoadCommand.RaiseCanExecuteChanged();
        }
    }

    private async Task Load()
    {
        IsLoading = true;
        await Task.Delay(TimeSpan.FromSeconds(2));
        IsLoading = false;
    }
}

/// <summary>
/// A tab bar: choosing a tab makes it the active one.
/// </summary>
public class SampleTabsPageViewModel : NavigationalBaseViewModel
{
    private NamedCommand activeTab;

    public SampleTabsPageViewModel()
    {
        Tabs = new[] { Strings.RemindersCarInsurancePolicy, Strings.RemindersHomeInsurancePolicy, Strings.RemindersVanInsurancePolicy }
            .Select(Tab).ToList();
        activeTab = Tabs[0];
    }

    public IList<NamedCommand> Tabs { get; }

    public NamedCommand ActiveTab
    {
        get => activeTab;
        private set => SetProperty(ref activeTab, value);
    }

    private NamedCommand Tab(string name)
    {
        NamedCommand tab = null;
        tab = new NamedCommand(name, _ => ActiveTab = tab);
        return tab;
    }
}
