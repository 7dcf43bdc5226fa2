/*
 * View models for the reward pages, which hand navigation and errors to the UI through observables
 * rather than navigating themselves. The signed-in list reads the claims from cache or fetches and
 * caches them, then groups them by vehicle or home. Tapping a reward opens its calendar, which
 * rebuilds its months on every activation and emits the month that was tapped. The redemption page
 * shows a month's code: it uses one already shown, or the cached one, or else requests a new code,
 * stores it and reads it back. The signed-out page only reports whether any policy is a motorbike
 * or bike.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.Rewards;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.Repositories;

namespace ZenvaRen.Core.ViewModels.Rewards;

/// <summary>
/// Asks whether to activate this month's reward now.
/// </summary>
public class ActivateRewardPageViewModel : NavigationalBaseViewModel
{
    private readonly Subject<MonthlyRewardViewModel> activateReward = new();
    private MonthlyRewardViewModel monthlyRewardViewModel;

    public ActivateRewardPageViewModel()
    {
        // Emits whatever MonthlyRewardViewModel holds when the command runs, null if nothing was
        // set.
        ActivateRewardCommand = new BaseCommand(_ => activateReward.OnNext(MonthlyRewardViewModel));
    }

    public MonthlyRewardViewModel MonthlyRewardViewModel
    {
        get => monthlyRewardViewModel;
        set
        {
            SetProperty(ref monthlyRewardViewModel, value);
            // ActivationMessage is raised even when SetProperty saw no change, so the message
            // always refreshes after assignment.
            OnPropertyChanged(nameof(ActivationMessage));
        }
    }

    /// <summary>
    /// Date is the first day of the month, so the message names that month.
    /// </summary>
    public string ActivationMessage => MonthlyRewardViewModel == null ? null : string.Format(Strings.ActivateRewardMessage, MonthlyRewardViewModel.Date);

    public ICommand ActivateRewardCommand { get; }

    /// <summary>
    /// Emits the month to activate; the redemption page fetches its code.
    /// </summary>
    public IObservable<MonthlyRewardViewModel> ActivateReward => activateReward;
}

/// <summary>
/// Base of the pages about one reward: its terms and questions open on the web.
/// </summary>
public abstract class RewardDetailPageViewModel : BaseAuthenticationPageViewModel
{
    private readonly Subject<WebAboutItem> openUrl = new();

    protected RewardDetailPageViewModel(RewardClaimViewModel rewardClaim, IAuthenticationService authenticationService)
        : base(authenticationService)
    {
        RewardClaim = rewardClaim;
        GoToRewardTermsCommand = new BaseCommand(_ => openUrl.OnNext(WebLinks.TermsAndConditions));
        // Terms and FAQs both go out through OpenUrl, for the host page to open.
        GoToFaqsCommand = new NamedCommand(Strings.Faqs, _ => openUrl.OnNext(WebLinks.Faqs));
    }

    public RewardClaimViewModel RewardClaim { get; }

    public ICommand GoToRewardTermsCommand { get; }

    public NamedCommand GoToFaqsCommand { get; }

    public IObservable<WebAboutItem> OpenUrl => openUrl;
}

/// <summary>
/// The months of a reward; tapping one activates or shows it.
/// </summary>
public class RewardsCalendarPageViewModel : RewardDetailPageViewModel
{
    private readonly Subject<MonthlyRewardViewModel> activateReward = new();
    private readonly IFactory<IEnumerable<MonthlyRewardViewModel>, RewardClaimViewModel> monthlyRewardViewModelFactory;
    private IEnumerable<MonthlyRewardViewModel> calendarDates;

    public RewardsCalendarPageViewModel(RewardClaimViewModel rewardClaim)
        : this(rewardClaim, Container.Container.Current.Resolve<IAuthenticationService>(),
            Container.Container.Current.Resolve<IFactory<IEnumerable<MonthlyRewardViewModel>, RewardClaimViewModel>>())
    {
    }

    public RewardsCalendarPageViewModel(RewardClaimViewModel rewardClaim, IAuthenticationService authenticationService,
        IFactory<IEnumerable<MonthlyRewardViewModel>, RewardClaimViewModel> monthlyRewardViewModelFactory)
        : base(rewardClaim, authenticationService)
    {
        this.monthlyRewardViewModelFactory = monthlyRewardViewModelFactory;
        // The command parameter must be a MonthlyRewardViewModel or null; any other type throws
        // when cast.
        ActivateRewardCommand = new BaseCommand(month => activateReward.OnNext((MonthlyRewardViewModel)month));
    }

    public IEnumerable<MonthlyRewardViewModel> CalendarDates
    {
        get => calendarDates;
        private set => SetProperty(ref calendarDates, value);
    }

    public ICommand ActivateRewardCommand { get; }

    public IObservable<MonthlyRewardViewModel> ActivateReward => activateReward;

    /// <summary>
    /// The months are worked out again each time the page shows, as an activation changes them.
    /// </summary>
    protected override void OnActivated(CompositeDisposable disposables)
    {
        base.OnActivated(disposables);
        // ToList fixes the statuses once per activation. The factory reads the clock and the code
        // cache, so enumerating it lazily could give different months each time.
        CalendarDates = monthlyRewardViewModelFactory.Create(RewardClaim).ToList();
    }
}

/// <summary>
/// Shows why a month's reward cannot be redeemed.
/// </summary>
public class RewardsRedemptionUnavailablePageViewModel : RewardDetailPageViewModel
{
    public RewardsRedemptionUnavailablePageViewModel(RewardClaimViewModel rewardClaim, MonthlyRewardViewModel monthlyRewardViewModel)
        : base(rewardClaim, Container.Container.Current.Resolve<IAuthenticationService>())
    {
        MonthlyRewardViewModel = monthlyRewardViewModel;
    }

    public MonthlyRewardViewModel MonthlyRewardViewModel { get; }
}

/// <summary>
/// Shows a month's reward code, activating the month first when it has no code yet.
/// </summary>
public class RewardsRedemptionPageViewModel : RewardDetailPageViewModel
{
    private readonly Subject<WebAboutItem> shouldShowError = new();
    private readonly MonthlyRewardViewModel monthlyRewardViewModel;
    private readonly IMonitorableFactory<ClaimCodeRequest, ClaimCode> claimCodeMonitorableFactory;
    private readonly IMonthlyActivatedCacheRepository<RewardCode> rewardCodeRepository;
    private readonly IFactory<RewardCodeViewModel, MonthlyActivatedCachedValue<RewardCode>> rewardCodeViewModelFactory;
    private RewardCodeViewModel rewardCodeViewModel;

    public RewardsRedemptionPageViewModel(RewardClaimViewModel rewardClaim, MonthlyRewardViewModel monthlyRewardViewModel)
        : this(rewardClaim, monthlyRewardViewModel, Container.Container.Current.Resolve<IAuthenticationService>(),
            Container.Container.Current.Resolve<IMonitorableFactory<ClaimCodeRequest, ClaimCode>>(),
            Container.Container.Current.Resolve<IMonthlyActivatedCacheRepository<RewardCode>>(),
            Container.Container.Current.Resolve<IFactory<RewardCodeViewModel, MonthlyActivatedCachedValue<RewardCode>>>())
    {
    }

    public RewardsRedemptionPageViewModel(RewardClaimViewModel rewardClaim, MonthlyRewardViewModel monthlyRewardViewModel,
        IAuthenticationService authenticationService, IMonitorableFactory<ClaimCodeRequest, ClaimCode> claimCodeMonitorableFactory,
        IMonthlyActivatedCacheRepository<RewardCode> rewardCodeRepository,
        IFactory<RewardCodeViewModel, MonthlyActivatedCachedValue<RewardCode>> rewardCodeViewModelFactory)
        : base(rewardClaim, authenticationService)
    {
        this.monthlyRewardViewModel = monthlyRewardViewModel;
        this.claimCodeMonitorableFactory = claimCodeMonitorableFactory;
        this.rewardCodeRepository = rewardCodeRepository;
        this.rewardCodeViewModelFactory = rewardCodeViewModelFactory;
    }

    /// <summary>
    /// Null while the code is fetched.
    /// </summary>
    public RewardCodeViewModel RewardCodeViewModel
    {
        get => rewardCodeViewModel;
        private set => SetProperty(ref rewardCodeViewModel, value);
    }

    /// <summary>
    /// Emits the help page to offer when no code could be had, or when signing in failed.
    /// </summary>
    public new IObservable<WebAboutItem> ShouldShowError => base.ShouldShowError.Merge(shouldShowError);

    protected override void OnActivated(CompositeDisposable disposables)
    {
        base.OnActivated(disposables);
        // Once a code is shown, later activations keep it and do not read the cache or request a
        // new one.
        if (RewardCodeViewModel != null)
        {
            return;
        }
        var cached = rewardCodeRepository.Get(RewardClaim.ActivationKey);
        if (cached != null)
        {
            // A month already activated shows its stored code without a request.
            RewardCodeViewModel = rewardCodeViewModelFactory.Create(cached);
            return;
        }
        // The claim date is the device's local date at the time of activation.
        var request = new ClaimCodeRequest { ClaimId = RewardClaim.Claim.Id, ClaimDate = DateTime.Today };
        disposables.Add(claimCodeMonitorableFactory.GetOrCreate(request).Result
            .SelectMany(async claimCode =>
            {
                // A missing response or a missing code throws here. Inside SelectMany this becomes
                // the stream's error, which the subscriber turns into the contact-us page.
                var code = claimCode?.GetNullableCodeValue() ?? throw new InvalidOperationException("No code was issued for " + monthlyRewardViewModel.Date.ToString("MMMM yyyy"));
                // The code is stored before it is read back, so the page is built from the stored
                // entry, which carries ActivatedAt. Later pages then find it under the same key.
                await rewardCodeRepository.Add(RewardClaim.ActivationKey, code);
                return rewardCodeRepository.Get(RewardClaim.ActivationKey);
            })
            .Subscribe(value => RewardCodeViewModel = rewardCodeViewModelFactory.Create(value),
                _ => shouldShowError.OnNext(WebLinks.ContactUs)));
    }
}

/// <summary>
/// The signed-in rewards tab: the user's rewards grouped by vehicle or home. The claims are cached
/// for a day.
/// </summary>
public class RewardsListPageViewModel : BaseAuthenticationPageViewModel
{
    private readonly Subject<RewardClaimViewModel> shouldGoToClaimPage = new();
    private readonly IMonitorableFactory<Unit, RewardClaimsAndGifts> rewardsMonitorableFactory;
    private readonly ICacheRepository<RewardClaimsAndGifts> rewardsCacheRepository;
    private readonly IFactory<RewardClaimGroupViewModel, IEnumerable<RewardClaim>> rewardClaimGroupViewModelFactory;
    private IEnumerable<RewardClaimGroupViewModel> rewardClaimGroups;

    public RewardsListPageViewModel(IAuthenticationService authenticationService,
        IMonitorableFactory<Unit, RewardClaimsAndGifts> rewardsMonitorableFactory,
        ICacheRepository<RewardClaimsAndGifts> rewardsCacheRepository,
        IFactory<RewardClaimGroupViewModel, IEnumerable<RewardClaim>> rewardClaimGroupViewModelFactory)
        : base(authenticationService)
    {
        this.rewardsMonitorableFactory = rewardsMonitorableFactory;
        this.rewardsCacheRepository = rewardsCacheRepository;
        this.rewardClaimGroupViewModelFactory = rewardClaimGroupViewModelFactory;
        GoToClaimPageCommand = new BaseCommand(claim => shouldGoToClaimPage.OnNext((RewardClaimViewModel)claim));
    }

    /// <summary>
    /// Groups with rewards still running come first.
    /// </summary>
    public IEnumerable<RewardClaimGroupViewModel> RewardClaimGroups
    {
        get => rewardClaimGroups;
        private set => SetProperty(ref rewardClaimGroups, value);
    }

    /// <summary>
    /// Takes the tapped reward.
    /// </summary>
    public ICommand GoToClaimPageCommand { get; }

    /// <summary>
    /// Emits the reward whose calendar should open.
    /// </summary>
    public IObservable<RewardClaimViewModel> ShouldGoToClaimPage => shouldGoToClaimPage;

    protected override void OnActivated(CompositeDisposable disposables)
    {
        base.OnActivated(disposables);
        // A cached value is shown at once without a request. Otherwise the fetched result is saved
        // before it reaches Show, so the next activation reads the cache.
        var cached = rewardsCacheRepository.Get();
        var rewards = cached != null
            ? Observable.Return(cached)
            : rewardsMonitorableFactory.GetOrCreate(Unit.Default).Result.SelectMany(async result =>
            {
                await rewardsCacheRepository.Add(result);
                return result;
            });
        // A failure was tracked by the operation; the list then stays empty.
        disposables.Add(rewards.Subscribe(Show, _ => RewardClaimGroups = Array.Empty<RewardClaimGroupViewModel>()));
    }

    /// <summary>
    /// Null Claims gives an empty list. Claims are grouped by registration number, or postcode when
    /// there is none. OrderBy on a bool puts false first and keeps the original order within each
    /// side; for example, groups [all expired, one still running] come out as [one still running,
    /// all expired].
    /// </summary>
    private void Show(RewardClaimsAndGifts rewards)
        => RewardClaimGroups = (rewards.Claims ?? Array.Empty<RewardClaim>())
            .GroupBy(claim => claim.RegNumber ?? claim.Postcode)
            .Select(rewardClaimGroupViewModelFactory.Create)
            .OrderBy(group => group.RewardClaims.All(claim => claim.IsExpired))
            .ToList();
}

/// <summary>
/// The signed-out rewards tab: what rewards are, signing in, and the rewards web page. Users with
/// a motorbike product see the motorbike rewards.
/// </summary>
public class RewardsPageViewModel : BaseAuthenticationPageViewModel
{
    /// <summary>
    /// A single shared link item; it is sent as is each time the command runs.
    /// </summary>
    private static readonly WebAboutItem RewardsWebpage = new()
    {
        Title = Strings.MoreOnOurRewards, Url = "https://comparesite.example/rewards", Copyright = string.Empty
    };

    private readonly IRepository<Policy> policyRepository;
    private readonly Subject<WebAboutItem> shouldOpenRewardsWebpage = new();
    private bool motorbikeRewardsEnabled;

    public RewardsPageViewModel(IAuthenticationService authenticationService, IRepository<Policy> policyRepository)
        : base(authenticationService)
    {
        this.policyRepository = policyRepository;
        OpenRewardsWebpageCommand = new BaseCommand(_ => shouldOpenRewardsWebpage.OnNext(RewardsWebpage));
    }

    public bool MotorbikeRewardsEnabled
    {
        get => motorbikeRewardsEnabled;
        private set => SetProperty(ref motorbikeRewardsEnabled, value);
    }

    public ICommand OpenRewardsWebpageCommand { get; }

    public IObservable<WebAboutItem> ShouldOpenRewardsWebpage => shouldOpenRewardsWebpage;

    protected override void OnActivated(CompositeDisposable disposables)
    {
        base.OnActivated(disposables);
        // The flag is worked out again on every emission, so adding or removing a motorbike or
        // bike policy updates it while the page is active.
        disposables.Add(policyRepository.GetAllObservable().Subscribe(policies =>
            MotorbikeRewardsEnabled = policies.Any(policy => policy.PolicyType is PolicyType.Motorbike or PolicyType.Bike)));
    }
}
