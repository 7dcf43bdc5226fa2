/*
 * Runs the signed-in quotes page as six product tabs. Each tab gets its own paged source, and
 * failures and link requests report back to this page's subjects. The tab list, the selected index
 * and the cache choice are set once in the constructor. Activation listens for the app-update flag
 * and copies it to the page and every tab. It then loads only the current tab, and registers a
 * disposable that stops loading on all tabs when the activation ends. Selecting another tab while
 * active loads that tab; tabs selected while hidden load on the next activation.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Services.FeatureProvider;
using ZenvaRen.Core.Services.Repositories;
using ZenvaRen.Core.ViewModels.Quotes.Factories;
using ZenvaRen.Core.ViewModels.Quotes.QuoteCardViewModels;
using ContainerOf = ZenvaRen.Core.Container.Container;

namespace ZenvaRen.Core.ViewModels.Quotes;

/// <summary>
/// The signed-in quotes tab: one tab per product, each loaded when first shown; loads stop while
/// the page is hidden.
/// </summary>
public class QuotesHomePageViewModel : BaseAuthenticationPageViewModel
{
    private readonly Subject<WebAboutItem> openUrl = new();
    private readonly Subject<Unit> shouldShowInlineError = new();
    private readonly Subject<Unit> shouldShowLandingPage = new();
    private readonly Subject<PolicyType> shouldGetQuickQuote = new();
    private readonly Subject<WebAboutItem> shouldShowError = new();
    private readonly IFeatureProvider featureProvider;
    private readonly bool useCache;
    private int selectedIndex;
    private bool needsUpdate;

    /// <summary>
    /// Car and home lists are paged by an integer skip and offer quick quotes. The other four
    /// products are paged by a string cursor and do not offer quick quotes.
    /// </summary>
    public QuotesHomePageViewModel(PolicyType selectedTab, FetchType fetchType)
        : this(selectedTab, fetchType, ContainerOf.Current.Resolve<IAuthenticationService>(), ContainerOf.Current.Resolve<IFeatureProvider>(),
            ContainerOf.Current.Resolve<IFactory<QuoteCardViewModel, QuoteCardViewModelParameters>>(),
            Pages<int, MotorMultiQuoteResponse, MotorActivity>((skip, _) => skip, true),
            Pages<int, HomeMultiQuoteResponse, HomeActivity>((skip, _) => skip, true),
            // Cursor-paged lists start from an empty cursor: the factories key operations by payload.
            Pages<string, VanMultiQuoteResponse, VanActivity>((_, after) => after ?? string.Empty, false),
            Pages<string, TravelMultiQuoteResponse, TravelActivity>((_, after) => after ?? string.Empty, false),
            Pages<string, PetMultiQuoteResponse, PetActivity>((_, after) => after ?? string.Empty, false),
            Pages<string, MotorbikeMultiQuoteResponse, MotorbikeActivity>((_, after) => after ?? string.Empty, false))
    {
    }

    internal QuotesHomePageViewModel(PolicyType selectedTab, FetchType fetchType, IAuthenticationService authenticationService,
        IFeatureProvider featureProvider, IFactory<QuoteCardViewModel, QuoteCardViewModelParameters> quoteCardViewModelFactory,
        QuotePages car, QuotePages home, QuotePages van, QuotePages travel, QuotePages pet, QuotePages motorbike)
        : base(authenticationService)
    {
        this.featureProvider = featureProvider;
        // Any fetch type other than Remote lets tabs load from cache first.
        useCache = fetchType != FetchType.Remote;
        UpdateAppCommand = new NamedCommand(Strings.UpdateApp, _ => openUrl.OnNext(WebLinks.AppStore));
        QuoteTabs = new List<QuoteTabViewModel>
        {
            Tab(PolicyType.Car, Strings.CarTab, car),
            Tab(PolicyType.Home, Strings.HomeTab, home),
            Tab(PolicyType.Van, Strings.VanTab, van),
            Tab(PolicyType.Travel, Strings.TravelTab, travel),
            Tab(PolicyType.Pet, Strings.PetTab, pet),
            Tab(PolicyType.Motorbike, Strings.MotorbikeTab, motorbike)
        };
        // FindIndex gives -1 when no tab has the requested type (for example Unknown), and
        // Math.Max turns that into 0, the car tab. The field is set directly rather than through
        // SelectedIndex, so construction raises no change and loads nothing.
        selectedIndex = Math.Max(0, QuoteTabs.ToList().FindIndex(tab => tab.PolicyType == selectedTab));

        // Every tab shares the page's subjects, OnLoadFailed and the single UpdateAppCommand, so
        // page-level subscribers see events from all tabs.
        QuoteTabViewModel Tab(PolicyType policyType, string name, QuotePages pages)
            => new(policyType, name, pages, quoteCardViewModelFactory, openUrl.OnNext, shouldGetQuickQuote.OnNext, OnLoadFailed, UpdateAppCommand);
    }

    /// <summary>
    /// Car, home, van, travel, pet and motorbike, in that order.
    /// </summary>
    public IList<QuoteTabViewModel> QuoteTabs { get; }

    /// <summary>
    /// SelectedIndex must stay within 0 to 5, the indexes of QuoteTabs.
    /// </summary>
    public QuoteTabViewModel CurrentTab => QuoteTabs[SelectedIndex];

    public int SelectedIndex
    {
        get => selectedIndex;
        set
        {
            // Nothing below runs when SetProperty reports no change, so picking the already
            // selected tab neither raises CurrentTab nor reloads it.
            if (SetProperty(ref selectedIndex, value))
            {
                OnPropertyChanged(nameof(CurrentTab));
                // While inactive, only the selection is stored; OnActivated loads that tab when
                // the page is shown again.
                if (IsActive)
                {
                    CurrentTab.EnsureLoaded(useCache);
                }
            }
        }
    }

    /// <summary>
    /// True when this version of the app is too old to show quotes.
    /// </summary>
    public bool NeedsUpdate
    {
        get => needsUpdate;
        private set => SetProperty(ref needsUpdate, value);
    }

    public NamedCommand UpdateAppCommand { get; }

    public IObservable<WebAboutItem> OpenUrl => openUrl;

    /// <summary>
    /// Emits when a tab's quotes could not be loaded.
    /// </summary>
    public IObservable<Unit> ShouldShowInlineError => shouldShowInlineError;

    /// <summary>
    /// Emits when loading failed because the sign-in has ended; the page then asks for the landing
    /// page through RequestShowLandingPage.
    /// </summary>
    public IObservable<Unit> ShouldShowLandingPage => shouldShowLandingPage;

    /// <summary>
    /// Emits the product (car or home) to quick-quote.
    /// </summary>
    public IObservable<PolicyType> ShouldGetQuickQuote => shouldGetQuickQuote;

    /// <summary>
    /// Checks the sign-in again, so the landing page shows once it has ended.
    /// </summary>
    public void RequestShowLandingPage()
    {
        Dispose();
        Activate();
    }

    protected override void OnActivated(CompositeDisposable disposables)
    {
        base.OnActivated(disposables);
        // Every emitted value, true or false, is copied to this page and to each tab, so all of
        // them show the same update state.
        disposables.Add(featureProvider.UpdateAppEntireApp.ObservableValue.Subscribe(update =>
        {
            NeedsUpdate = update;
            foreach (var tab in QuoteTabs)
            {
                tab.NeedsUpdate = update;
            }
        }));
        // Only the shown tab loads here; the other tabs wait until they are selected.
        CurrentTab.EnsureLoaded(useCache);
        // This disposable is released with the rest of the activation's disposables. It stops
        // loading on all six tabs, including ones that were loaded earlier.
        disposables.Add(Disposable.Create(() =>
        {
            foreach (var tab in QuoteTabs)
            {
                tab.StopLoading();
            }
        }));
    }

    /// <summary>
    /// The exception is not inspected. If the sign-in is still unexpired, the failure is shown
    /// inline; otherwise the landing page is requested.
    /// </summary>
    private void OnLoadFailed(Exception exception)
    {
        if (AuthenticationService.HasUnexpiredAuthenticationResult())
        {
            shouldShowInlineError.OnNext(Unit.Default);
        }
        else
        {
            shouldShowLandingPage.OnNext(Unit.Default);
        }
    }

    /// <summary>
    /// Resolves the request factory and cache for one product's payload and response types. The
    /// payload function receives the skip count and the cursor, and each product uses the one that
    /// matches its paging.
    /// </summary>
    private static QuotePages Pages<TPayload, TResponse, TActivity>(Func<int, string, TPayload> payload, bool quickQuotes)
        where TResponse : IMultiQuoteResponse<TActivity> where TActivity : IQuoteActivity
        => QuotePages.Of(ContainerOf.Current.Resolve<IMonitorableFactory<TPayload, TResponse>>(),
            ContainerOf.Current.Resolve<ICacheRepository<ActivityPageResult<TActivity>>>(), payload, quickQuotes);
}
