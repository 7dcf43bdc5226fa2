/*
 * Wraps calls to the mobile back end as MonitorableOperation subclasses: each constructor stores
 * the call's inputs and gives the base a message to show, and Run makes the call through
 * Replies.Bff, passing a request value with the authentication and analytics services. Most
 * operations make one call and return or reshape its reply. The single-quote operation calls again
 * after a timed pause while the quote's activity is pending, reporting each step. The
 * recent-quotes operation starts two queries before awaiting either and merges them. The aggregate
 * operation takes its three lists from monitorable factories, so it shares any operation already
 * running for the same page.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using ZenvaRen.Api.SDK.Common;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Api.SDK.MobileBFF.User;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.QuickQuote;
using ZenvaRen.Core.Models.Rewards;
using ZenvaRen.Core.Services.FeatureProvider;
using ZenvaRen.Core.Timer;

namespace ZenvaRen.Core.Monitorable;

/// <summary>
/// The code of a reward claim for the request's date.
/// </summary>
public class RewardClaimCodeMonitorableOperation : MonitorableOperation<ClaimCode>
{
    /// <summary>
    /// The claim whose code is fetched; its ClaimId and ClaimDate are read only when the call runs,
    /// and the whole request is also handed to Replies.Bff.
    /// </summary>
    private readonly ClaimCodeRequest request;
    private readonly IMobileBFFService mobileBFFService;
    private readonly IAuthenticationService authenticationService;
    private readonly IAnalyticsService analyticsService;

    public RewardClaimCodeMonitorableOperation(ClaimCodeRequest request, IMobileBFFService mobileBFFService,
        IAuthenticationService authenticationService, IAnalyticsService analyticsService)
        : base(Strings.FetchingRewardCode)
    {
        this.request = request;
        this.mobileBFFService = mobileBFFService;
        this.authenticationService = authenticationService;
        this.analyticsService = analyticsService;
    }

    /// <summary>
    /// Only the ClaimCode of the reply is kept; the rest of the response is dropped.
    /// </summary>
    protected override async Task<ClaimCode> Run()
        => (await Replies.Bff(() => mobileBFFService.GetClaimCode(request.ClaimId, request.ClaimDate), request,
            authenticationService, analyticsService)).ClaimCode;
}

/// <summary>
/// The user's reward claims and gifts, and whether they have a quote that earns rewards.
/// </summary>
public class RewardsQuoteStatusAndGiftsMonitorableOperation : MonitorableOperation<RewardClaimsAndGifts>
{
    private readonly IMobileBFFService mobileBFFService;
    private readonly IAuthenticationService authenticationService;
    private readonly IAnalyticsService analyticsService;

    public RewardsQuoteStatusAndGiftsMonitorableOperation(IMobileBFFService mobileBFFService,
        IAuthenticationService authenticationService, IAnalyticsService analyticsService)
        : base("Fetching your rewards")
    {
        this.mobileBFFService = mobileBFFService;
        this.authenticationService = authenticationService;
        this.analyticsService = analyticsService;
    }

    protected override async Task<RewardClaimsAndGifts> Run()
    {
        // The call takes no input, so Unit.Default is passed as the request value.
        var response = await Replies.Bff(mobileBFFService.GetAccountStatusRewardsAndGifts, Unit.Default,
            authenticationService, analyticsService);
        // A missing Account, Claims or Gifts becomes an empty array, so readers of
        // RewardClaimsAndGifts can enumerate without null checks; the two quote flags and the link
        // are copied unchanged.
        return new RewardClaimsAndGifts
        {
            Claims = response.Account?.Claims ?? [],
            Gifts = response.Gifts ?? [],
            HasCurrentValidQuote = response.HasCurrentValidQuote,
            HasPreviousValidQuote = response.HasPreviousValidQuote,
            RewardsLink = response.RewardsLink
        };
    }
}

/// <summary>
/// One page of the user's quotes for one product; TPage is the page's skip or after cursor.
/// </summary>
public class MultiQuotesMonitorableOperation<TPage, TResponse> : MonitorableOperation<TResponse>
{
    private readonly TPage page;
    /// <summary>
    /// The caller picks the back-end method and how the page is passed to it, so this one class
    /// serves every product's quote list.
    /// </summary>
    private readonly Func<IMobileBFFService, TPage, IObservable<ApiResponse<TResponse, ApiMultiErrorResponse>>> call;
    private readonly IAuthenticationService authenticationService;
    private readonly IMobileBFFService mobileBFFService;
    private readonly IAnalyticsService analyticsService;

    public MultiQuotesMonitorableOperation(TPage page,
        Func<IMobileBFFService, TPage, IObservable<ApiResponse<TResponse, ApiMultiErrorResponse>>> call,
        IAuthenticationService authenticationService, IMobileBFFService mobileBFFService, IAnalyticsService analyticsService)
        : base("Fetching your quotes")
    {
        this.page = page;
        this.call = call;
        this.authenticationService = authenticationService;
        this.mobileBFFService = mobileBFFService;
        this.analyticsService = analyticsService;
    }

    /// <summary>
    /// Returns the task from Replies.Bff directly; the page is also given to it as the request
    /// value.
    /// </summary>
    protected override Task<TResponse> Run()
        => Replies.Bff(() => call(mobileBFFService, page), page, authenticationService, analyticsService);
}

/// <summary>
/// One quote by id. A quote still pending at the insurers is asked for again after a pause, until
/// it has its prices or the attempts run out; the last answer is the result.
/// </summary>
public class SingleQuoteMonitorableOperation<TId, TActivity, TResponse> : MonitorableOperation<TResponse>
    where TActivity : IQuoteActivity
    where TResponse : ISingleQuoteResponse<TActivity>
{
    /// <summary>
    /// With 12 attempts there are at most 11 pauses of 5 seconds, so up to 55 seconds of waiting on
    /// top of the calls themselves.
    /// </summary>
    public static readonly TimeSpan PendingInterval = TimeSpan.FromSeconds(5);
    /// <summary>
    /// Counts calls to the back end, not pauses.
    /// </summary>
    public const int MaxAttempts = 12;

    private readonly TId id;
    private readonly Func<IMobileBFFService, TId, IObservable<ApiResponse<TResponse, ApiMultiErrorResponse>>> call;
    private readonly IAuthenticationService authenticationService;
    private readonly IAnalyticsService analyticsService;
    private readonly IMobileBFFService mobileBFFService;
    private readonly IObservableTimerFactory timerFactory;

    public SingleQuoteMonitorableOperation(TId id,
        Func<IMobileBFFService, TId, IObservable<ApiResponse<TResponse, ApiMultiErrorResponse>>> call,
        IAuthenticationService authenticationService, IAnalyticsService analyticsService, IMobileBFFService mobileBFFService,
        IObservableTimerFactory timerFactory)
        : base("Fetching your quote")
    {
        this.id = id;
        this.call = call;
        this.authenticationService = authenticationService;
        this.analyticsService = analyticsService;
        this.mobileBFFService = mobileBFFService;
        this.timerFactory = timerFactory;
    }

    protected override async Task<TResponse> Run()
    {
        // The loop has no condition; it ends only through the return below or an exception from
        // the call or the timer.
        for (var attempt = 1; ; attempt++)
        {
            var response = await Replies.Bff(() => call(mobileBFFService, id), id, authenticationService, analyticsService);
            // IsPending != true also stops on a null response or a null Activity. On the twelfth
            // attempt a still-pending response is returned rather than failing. Example: pending
            // on attempts 1 to 3 and priced on 4 gives three ReportStep calls (1, 2, 3), three
            // pauses, and the fourth reply as the result.
            if (response?.Activity?.IsPending != true || attempt == MaxAttempts)
            {
                return response;
            }
            // Reported before the pause, with the number of the attempt just made; no step or
            // pause follows the final attempt.
            ReportStep(attempt);
            await timerFactory.Timer(PendingInterval);
        }
    }
}

/// <summary>
/// The user's profile, fetched with no input, so Unit.Default is the request value given to
/// Replies.Bff.
/// </summary>
public class UserProfileLookupMonitorableOperation : MonitorableOperation<UserProfileLookupResponse>
{
    private readonly IMobileBFFService mobileBFFService;
    private readonly IAuthenticationService authenticationService;
    private readonly IAnalyticsService analyticsService;

    public UserProfileLookupMonitorableOperation(IMobileBFFService mobileBFFService,
        IAuthenticationService authenticationService, IAnalyticsService analyticsService)
        : base("Fetching your details")
    {
        this.mobileBFFService = mobileBFFService;
        this.authenticationService = authenticationService;
        this.analyticsService = analyticsService;
    }

    protected override Task<UserProfileLookupResponse> Run()
        => Replies.Bff(mobileBFFService.GetUserProfile, Unit.Default, authenticationService, analyticsService);
}

/// <summary>
/// The addresses at a postcode.
/// </summary>
public class AddressLookupMonitorableOperation : MonitorableOperation<AddressLookupResponse>
{
    /// <summary>
    /// Passed to the back end exactly as given.
    /// </summary>
    private readonly string postcode;
    private readonly IMobileBFFService mobileBFFService;
    private readonly IAuthenticationService authenticationService;
    private readonly IAnalyticsService analyticsService;

    public AddressLookupMonitorableOperation(string postcode, IMobileBFFService mobileBFFService,
        IAuthenticationService authenticationService, IAnalyticsService analyticsService)
        : base("Finding your address")
    {
        this.postcode = postcode;
        this.mobileBFFService = mobileBFFService;
        this.authenticationService = authenticationService;
        this.analyticsService = analyticsService;
    }

    protected override Task<AddressLookupResponse> Run()
        => Replies.Bff(() => mobileBFFService.GetAddressesByPostcode(postcode), postcode, authenticationService, analyticsService);
}

/// <summary>
/// The user's recent quotes for every product, from the vehicle and the other-products queries
/// together.
/// </summary>
public class AllRecentQuotesMonitorableOperation : MonitorableOperation<AllRecentQuoteResponse>
{
    private readonly int skip;
    private readonly IMobileBFFService mobileBFFService;
    private readonly IAuthenticationService authenticationService;
    private readonly IAnalyticsService analyticsService;

    public AllRecentQuotesMonitorableOperation(int skip, IMobileBFFService mobileBFFService,
        IAuthenticationService authenticationService, IAnalyticsService analyticsService, IFeatureProvider featureProvider)
        : base("Fetching your quotes")
    {
        this.skip = skip;
        this.mobileBFFService = mobileBFFService;
        this.authenticationService = authenticationService;
        this.analyticsService = analyticsService;
    }

    protected override async Task<AllRecentQuoteResponse> Run()
    {
        // One instance is shared by both queries below.
        var needsUpdates = new QuotesNeedsUpdates();
        // Both calls are made before either is awaited, so the two queries are in flight together
        // and the wait is about that of the slower one.
        var vehicles = Replies.Bff(() => mobileBFFService.GetRecentVehicleQuotes(skip, needsUpdates), skip, authenticationService, analyticsService);
        var others = Replies.Bff(() => mobileBFFService.GetRecentOtherQuotes(skip, needsUpdates), skip, authenticationService, analyticsService);
        // The vehicles task is awaited first; if it throws, that exception ends Run.
        var (vehicle, other) = (await vehicles, await others);
        // The vehicle query supplies the motor, van and motorbike lists; the other-products query
        // supplies home, travel and pet.
        return new AllRecentQuoteResponse
        {
            MotorMultiQuoteResponse = vehicle.MotorMultiQuoteResponse,
            VanMultiQuoteResponse = vehicle.VanMultiQuoteResponse,
            MotorbikeMultiQuoteResponse = vehicle.MotorbikeMultiQuoteResponse,
            HomeMultiQuoteResponse = other.HomeMultiQuoteResponse,
            TravelMultiQuoteResponse = other.TravelMultiQuoteResponse,
            PetMultiQuoteResponse = other.PetMultiQuoteResponse
        };
    }
}

/// <summary>
/// How many motor, home and van quotes the user has, from the first page of each list.
/// </summary>
public class MotorHomeAndVanQuoteResultsAggregateMonitorableOperation : MonitorableOperation<QuoteResults>
{
    private readonly int skip;
    private readonly IMonitorableFactory<int, MotorMultiQuoteResponse> motorQuotesMonitorableFactory;
    private readonly IMonitorableFactory<int, HomeMultiQuoteResponse> homeQuotesMonitorableFactory;
    /// <summary>
    /// Keyed by a string cursor, whereas the motor and home factories take the integer skip.
    /// </summary>
    private readonly IMonitorableFactory<string, VanMultiQuoteResponse> vanQuotesMonitorableFactory;

    public MotorHomeAndVanQuoteResultsAggregateMonitorableOperation(int skip,
        IMonitorableFactory<int, MotorMultiQuoteResponse> motorQuotesMonitorableFactory,
        IMonitorableFactory<int, HomeMultiQuoteResponse> homeQuotesMonitorableFactory,
        IMonitorableFactory<string, VanMultiQuoteResponse> vanQuotesMonitorableFactory,
        IFeatureProvider featureProvider, IAuthenticationService authenticationService, IAnalyticsService analyticsService)
        : base("Fetching your quotes")
    {
        this.skip = skip;
        this.motorQuotesMonitorableFactory = motorQuotesMonitorableFactory;
        this.homeQuotesMonitorableFactory = homeQuotesMonitorableFactory;
        this.vanQuotesMonitorableFactory = vanQuotesMonitorableFactory;
    }

    protected override async Task<QuoteResults> Run()
    {
        // The van list pages by cursor; an empty cursor is its first page.
        var motor = motorQuotesMonitorableFactory.GetOrCreate(skip).Result.ToTask();
        // Taking the operation from the factory reuses one already running for the same skip;
        // ToTask subscribes to Result, which starts the operation, and completes with its last
        // value.
        var home = homeQuotesMonitorableFactory.GetOrCreate(skip).Result.ToTask();
        var van = vanQuotesMonitorableFactory.GetOrCreate("").Result.ToTask();
        // All three are started before any await, so awaiting in order only fixes which failure is
        // seen first. A missing PageResult counts as 0: a motor page of 4 results with no home
        // page result gives 4 and 0.
        return new QuoteResults
        {
            CarQuoteTotalResultsCount = (await motor).PageResult?.TotalResults ?? 0,
            HomeQuoteTotalResultsCount = (await home).PageResult?.TotalResults ?? 0,
            VanQuoteTotalResultsCount = (await van).PageResult?.TotalResults ?? 0
        };
    }
}
