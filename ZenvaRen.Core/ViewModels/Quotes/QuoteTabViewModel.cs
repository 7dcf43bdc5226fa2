/*
 * Gives one product tab of the quotes page its cards and loading state. Load fetches the first
 * page through QuotePages and replaces every card. ShowMoreQuotes appends the next page, passing
 * the number of cards loaded and the last page's end cursor. Both share one SerialDisposable, so
 * at most one request is live at a time. QuotePages.Of adapts a monitorable back-end factory and a
 * first-page cache into the QuotePage shape the tab uses.
 */
using System.Collections.ObjectModel;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Services.Repositories;
using ZenvaRen.Core.ViewModels.Quotes.Factories;
using ZenvaRen.Core.ViewModels.Quotes.QuoteCardViewModels;

namespace ZenvaRen.Core.ViewModels.Quotes;

/// <summary>
/// One product's tab of the quotes page: its quotes a page at a time, refreshed on pull. The
/// first page is cached until midnight.
/// </summary>
public class QuoteTabViewModel : BaseViewModel
{
    private readonly QuotePages pages;
    private readonly IFactory<QuoteCardViewModel, QuoteCardViewModelParameters> quoteCardViewModelFactory;
    private readonly Action<WebAboutItem> openUrl;
    private readonly Action<Exception> onError;
    /// <summary>
    /// Assigning a new subscription disposes the previous one, so refresh, first load and show-more
    /// cancel each other. It is null only before the first load and after StopLoading.
    /// </summary>
    private readonly SerialDisposable loading = new();
    private ObservableCollection<QuoteCardViewModel> quotes = new();
    /// <summary>
    /// The newest page received, first or next. Its TotalResults and EndCursor decide whether and
    /// from where more quotes load; it is null until the first page arrives.
    /// </summary>
    private QuotePage lastPage;
    private bool canGetQuickQuote;
    private bool isLoadingMoreQuotes;
    private bool isRefreshing;
    private bool hasLoadedInitialData;
    /// <summary>
    /// Set only by internal callers. This class only stores and raises it.
    /// </summary>
    private bool needsUpdate;

    internal QuoteTabViewModel(PolicyType policyType, string tabName, QuotePages pages,
        IFactory<QuoteCardViewModel, QuoteCardViewModelParameters> quoteCardViewModelFactory,
        Action<WebAboutItem> openUrl, Action<PolicyType> getQuickQuote, Action<Exception> onError, NamedCommand updateAppCommand)
    {
        PolicyType = policyType;
        TabName = tabName;
        this.pages = pages;
        this.quoteCardViewModelFactory = quoteCardViewModelFactory;
        this.openUrl = openUrl;
        this.onError = onError;
        UpdateAppCommand = updateAppCommand;
        // Built once per tab; the no-quotes and other-quote commands open the same link.
        var website = QuoteLinks.ForProduct(policyType);
        NoQuotesCommand = new NamedCommand(Strings.GetAQuoteCTA, _ => openUrl(website));
        GetOtherQuoteCommand = new BaseCommand(_ => openUrl(website));
        QuickQuoteCommand = new NamedCommand(Strings.GetAQuickQuote, _ => getQuickQuote(policyType));
        ShowMoreQuotesCommand = new BaseCommand(_ => ShowMoreQuotes());
        // Pull-to-refresh always skips the cache, so the fetched first page also replaces the
        // cached one.
        RefreshCommand = new BaseCommand(_ => Load(useCache: false));
    }

    public string TabName { get; }

    public PolicyType PolicyType { get; }

    public ObservableCollection<QuoteCardViewModel> Quotes
    {
        get => quotes;
        set
        {
            // HasQuotes depends on the collection, so it is raised with every replacement.
            SetProperty(ref quotes, value);
            OnPropertyChanged(nameof(HasQuotes));
        }
    }

    /// <summary>
    /// A null collection gives false.
    /// </summary>
    public bool HasQuotes => Quotes?.Count > 0;

    /// <summary>
    /// The tab name is lower-cased before formatting, so "Car" appears as "car".
    /// </summary>
    public string NoQuotesMessage => string.Format(Strings.NoQuotesYet, TabName.ToLowerInvariant());

    public string QuickQuoteTitle => Strings.QuickQuoteTabTitle;

    public string QuickQuoteSubtitle => Strings.QuickQuoteTabSubtitle;

    /// <summary>
    /// Opens the product's quote journey on the website.
    /// </summary>
    public NamedCommand NoQuotesCommand { get; }

    public NamedCommand UpdateAppCommand { get; }

    public NamedCommand QuickQuoteCommand { get; }

    public BaseCommand GetOtherQuoteCommand { get; }

    /// <summary>
    /// Loads the next page, if there is one.
    /// </summary>
    public BaseCommand ShowMoreQuotesCommand { get; }

    /// <summary>
    /// Loads the first page again from the back end.
    /// </summary>
    public BaseCommand RefreshCommand { get; }

    /// <summary>
    /// A quick quote prices the user's last car or home quote again, so it is offered on those
    /// tabs once they have a quote.
    /// </summary>
    public bool CanGetQuickQuote
    {
        get => canGetQuickQuote;
        private set => SetProperty(ref canGetQuickQuote, value);
    }

    public bool IsLoadingMoreQuotes
    {
        get => isLoadingMoreQuotes;
        set => SetProperty(ref isLoadingMoreQuotes, value);
    }

    public bool IsRefreshing
    {
        get => isRefreshing;
        set => SetProperty(ref isRefreshing, value);
    }

    public bool HasLoadedInitialData
    {
        get => hasLoadedInitialData;
        private set => SetProperty(ref hasLoadedInitialData, value);
    }

    public bool NeedsUpdate
    {
        get => needsUpdate;
        internal set => SetProperty(ref needsUpdate, value);
    }

    /// <summary>
    /// Loads the first page unless it is loaded or loading.
    /// </summary>
    internal void EnsureLoaded(bool useCache)
    {
        // HasLoadedInitialData covers finished loads, and a non-null subscription covers one under
        // way, so repeated calls start no second request.
        if (!HasLoadedInitialData && loading.Disposable == null)
        {
            Load(useCache);
        }
    }

    /// <summary>
    /// Stops a load under way; the first page loads again when next needed.
    /// </summary>
    internal void StopLoading()
    {
        // Disposing through the SerialDisposable cancels the request and resets it to null, which
        // lets EnsureLoaded load again later.
        loading.Disposable = null;
        IsLoadingMoreQuotes = false;
        IsRefreshing = false;
    }

    /// <summary>
    /// A page replaces the whole collection, dropping any cards added by show-more. On error the
    /// tab still counts as loaded and the refresh indicator stops before onError runs. EnsureLoaded
    /// will then not retry, and only RefreshCommand or another Load call fetches again.
    /// </summary>
    internal void Load(bool useCache)
    {
        loading.Disposable = pages.First(useCache).Subscribe(page =>
        {
            lastPage = page;
            Quotes = new ObservableCollection<QuoteCardViewModel>(page.Activities.Select(Card));
            CanGetQuickQuote = page.CanGetQuickQuote;
            Loaded();
        }, error =>
        {
            Loaded();
            onError(error);
        });
    }

    private void ShowMoreQuotes()
    {
        // With 10 cards loaded and 10 in total there is no next page, so the spinner is cleared
        // and nothing is requested.
        if (lastPage == null || !lastPage.HasNextPage(Quotes.Count))
        {
            IsLoadingMoreQuotes = false;
            return;
        }
        IsLoadingMoreQuotes = true;
        // Both the loaded count and the cursor are passed, and the payload function decides which
        // one the request uses.
        loading.Disposable = pages.Next(Quotes.Count, lastPage.EndCursor).Subscribe(page =>
        {
            lastPage = page;
            foreach (var activity in page.Activities)
            {
                Quotes.Add(Card(activity));
            }
            // Cards are added to the existing collection without the setter, so HasQuotes is
            // raised here.
            OnPropertyChanged(nameof(HasQuotes));
            IsLoadingMoreQuotes = false;
        }, error =>
        {
            IsLoadingMoreQuotes = false;
            onError(error);
        });
    }

    private void Loaded()
    {
        HasLoadedInitialData = true;
        IsRefreshing = false;
    }

    private QuoteCardViewModel Card(IQuoteActivity activity)
        => quoteCardViewModelFactory.Create(new QuoteCardViewModelParameters(activity, PolicyType, openUrl));
}

/// <summary>
/// One page of quotes.
/// </summary>
internal class QuotePage
{
    public IQuoteActivity[] Activities { get; init; }

    public int TotalResults { get; init; }

    public string EndCursor { get; init; }

    public bool CanGetQuickQuote { get; init; }

    /// <summary>
    /// Compares cards already loaded with the total: 10 of 25 gives true, 25 of 25 gives false.
    /// </summary>
    public bool HasNextPage(int loaded) => loaded < TotalResults;
}

/// <summary>
/// Where a tab's pages come from: the back end, through a monitorable factory whose payload picks
/// the page (a number of quotes to skip, or the cursor after the last page), and the cache of the
/// first page.
/// </summary>
internal abstract class QuotePages
{
    public abstract IObservable<QuotePage> First(bool useCache);

    public abstract IObservable<QuotePage> Next(int loaded, string endCursor);

    /// <summary>
    /// The quickQuotes flag decides whether pages from this source can offer a quick quote at all.
    /// </summary>
    public static QuotePages Of<TPayload, TResponse, TActivity>(IMonitorableFactory<TPayload, TResponse> factory,
        ICacheRepository<ActivityPageResult<TActivity>> cache, Func<int, string, TPayload> payload, bool quickQuotes)
        where TResponse : IMultiQuoteResponse<TActivity> where TActivity : IQuoteActivity
        => new Pages<TPayload, TResponse, TActivity>(factory, cache, payload, quickQuotes);

    private class Pages<TPayload, TResponse, TActivity>(IMonitorableFactory<TPayload, TResponse> factory,
        ICacheRepository<ActivityPageResult<TActivity>> cache, Func<int, string, TPayload> payload, bool quickQuotes) : QuotePages
        where TResponse : IMultiQuoteResponse<TActivity> where TActivity : IQuoteActivity
    {
        public override IObservable<QuotePage> First(bool useCache)
        {
            // The cache is consulted only when useCache is true. A miss or a forced refresh
            // fetches with payload(0, null), the start of the list.
            var cached = useCache ? cache.Get() : null;
            return cached != null
                ? Observable.Return(ToPage(cached))
                : Fetch(payload(0, null)).SelectMany(async result =>
                {
                    // The fetched result is stored before being turned into a page, so the next
                    // First(true) is served from the cache.
                    await cache.Add(result);
                    return ToPage(result);
                });
        }

        /// <summary>
        /// Later pages bypass the cache entirely.
        /// </summary>
        public override IObservable<QuotePage> Next(int loaded, string endCursor)
            => Fetch(payload(loaded, endCursor)).Select(ToPage);

        /// <summary>
        /// Takes the response stream the monitorable factory gives for this payload and keeps only
        /// each response's page result.
        /// </summary>
        private IObservable<ActivityPageResult<TActivity>> Fetch(TPayload page)
            => factory.GetOrCreate(page).Result.Select(response => response.PageResult);

        /// <summary>
        /// Null activities give an empty array and a null PageInfo gives a null cursor. A quick
        /// quote is offered only when the flag is set and the page holds at least one activity.
        /// </summary>
        private QuotePage ToPage(ActivityPageResult<TActivity> result) => new()
        {
            Activities = (result.Activities ?? Array.Empty<TActivity>()).Cast<IQuoteActivity>().ToArray(),
            TotalResults = result.TotalResults,
            EndCursor = result.PageInfo?.EndCursor,
            CanGetQuickQuote = quickQuotes && result.Activities?.Length > 0
        };
    }
}
