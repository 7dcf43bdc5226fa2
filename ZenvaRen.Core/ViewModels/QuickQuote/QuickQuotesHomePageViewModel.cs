/*
 * Drives the quick quotes home page. Its commands only push values into subjects, which
 * subscribers turn into navigation or browser actions. Each activation re-reads whether someone is
 * signed in and subscribes to both saved-quote repositories. The car and home quotes are merged
 * into one list ordered by request start time. That subscription goes into the disposables passed
 * to OnActivated, so its lifetime follows theirs.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.Models.QuickQuote.HomeQuickQuote;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.Quotes;

namespace ZenvaRen.Core.ViewModels.QuickQuote;

/// <summary>
/// The signed-out quotes tab: new car and home quick quotes, the quick quotes saved on this
/// device, newest first, and the website's quotes for every product.
/// </summary>
public class QuickQuotesHomePageViewModel : BaseAuthenticationPageViewModel
{
    private readonly IRepository<TopThreeCarQuickQuotes> carQuotes;
    private readonly IRepository<TopThreeHomeQuickQuotes> homeQuotes;
    private readonly Subject<Unit> carShouldOpenNewOrExistingUserPage = new();
    private readonly Subject<Unit> homeShouldOpenNewOrExistingUserPage = new();
    private readonly Subject<TopThreeCarQuickQuotes> shouldOpenSavedQuote = new();
    private readonly Subject<TopThreeHomeQuickQuotes> shouldOpenSavedHomeQuote = new();
    private readonly Subject<WebAboutItem> shouldOpenWebBrowser = new();
    /// <summary>
    /// Holds car and home quote models side by side as objects, since they share no type here.
    /// </summary>
    private IEnumerable<object> savedTopThreeQuickQuotes;
    private bool signoutAvailable;

    public QuickQuotesHomePageViewModel(IAuthenticationService authenticationService, IRepository<TopThreeCarQuickQuotes> carQuotes,
        IRepository<TopThreeHomeQuickQuotes> homeQuotes)
        : base(authenticationService)
    {
        this.carQuotes = carQuotes;
        this.homeQuotes = homeQuotes;
        GetNewCarQuoteCommand = new NamedCommand(Strings.CarQuickQuote, _ => carShouldOpenNewOrExistingUserPage.OnNext(Unit.Default));
        GetNewHomeQuoteCommand = new NamedCommand(Strings.HomeQuickQuote, _ => homeShouldOpenNewOrExistingUserPage.OnNext(Unit.Default));
        // Routes by runtime type. Any parameter that is neither a car nor a home saved quote is
        // ignored.
        OpenSavedQuoteCommand = new BaseCommand(quote =>
        {
            switch (quote)
            {
                case TopThreeCarQuickQuotes car:
                    shouldOpenSavedQuote.OnNext(car);
                    break;
                case TopThreeHomeQuickQuotes home:
                    shouldOpenSavedHomeQuote.OnNext(home);
                    break;
            }
        });
        // The parameter must be a boxed PolicyType. Unboxing anything else throws
        // InvalidCastException, and null throws NullReferenceException.
        GetWebsiteQuoteCommand = new BaseCommand(policyType => shouldOpenWebBrowser.OnNext(QuoteLinks.ForProduct((PolicyType)policyType)));
    }

    /// <summary>
    /// True while someone is signed in, which hides the sign-in panel.
    /// </summary>
    public bool SignoutAvailable
    {
        get => signoutAvailable;
        private set => SetProperty(ref signoutAvailable, value);
    }

    public NamedCommand GetNewCarQuoteCommand { get; }

    public NamedCommand GetNewHomeQuoteCommand { get; }

    /// <summary>
    /// Takes a saved quote.
    /// </summary>
    public ICommand OpenSavedQuoteCommand { get; }

    /// <summary>
    /// Takes the PolicyType of the product.
    /// </summary>
    public ICommand GetWebsiteQuoteCommand { get; }

    /// <summary>
    /// The saved TopThreeCarQuickQuotes and TopThreeHomeQuickQuotes, newest first.
    /// </summary>
    public IEnumerable<object> SavedTopThreeQuickQuotes
    {
        get => savedTopThreeQuickQuotes;
        private set => SetProperty(ref savedTopThreeQuickQuotes, value);
    }

    public IObservable<Unit> CarShouldOpenNewOrExistingUserPage => carShouldOpenNewOrExistingUserPage;

    public IObservable<Unit> HomeShouldOpenNewOrExistingUserPage => homeShouldOpenNewOrExistingUserPage;

    public IObservable<TopThreeCarQuickQuotes> ShouldOpenSavedQuote => shouldOpenSavedQuote;

    public IObservable<TopThreeHomeQuickQuotes> ShouldOpenSavedHomeQuote => shouldOpenSavedHomeQuote;

    public IObservable<WebAboutItem> ShouldOpenWebBrowser => shouldOpenWebBrowser;

    protected override void OnActivated(CompositeDisposable disposables)
    {
        base.OnActivated(disposables);
        // Re-read on every activation, so signing out elsewhere is picked up when the page
        // returns.
        SignoutAvailable = AuthenticationService.HasUnexpiredAuthenticationResult();
        // CombineLatest waits until both repositories have emitted once, then rebuilds the whole
        // list whenever either changes. For example, a car quote started at time 1 and a home
        // quote at time 2 give [home, car].
        disposables.Add(carQuotes.GetAllObservable().CombineLatest(homeQuotes.GetAllObservable(), (cars, homes) =>
                cars.Select(car => (Quote: (object)car, car.RequestStartTime))
                    .Concat(homes.Select(home => (Quote: (object)home, home.RequestStartTime)))
                    .OrderByDescending(saved => saved.RequestStartTime)
                    .Select(saved => saved.Quote)
                    .ToList())
            .Subscribe(saved => SavedTopThreeQuickQuotes = saved));
    }

    /// <summary>
    /// Set directly on sign-in, without asking the authentication service again.
    /// </summary>
    protected override void OnSignedIn() => SignoutAvailable = true;
}
