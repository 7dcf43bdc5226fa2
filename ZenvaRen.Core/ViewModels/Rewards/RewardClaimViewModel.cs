/*
 * Turns a claimed reward into display properties and finds its state for this month.
 * RewardClaimViewModelFactory builds the view model, passes it to the monthly factory, and keeps
 * only the month whose first day matches the current month. That month then drives the status
 * label and date label. The group factory places each claim's bonus straight after its claim and
 * creates a view model for each one; the group then takes its product and heading from its first
 * claim.
 */
using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.Rewards;

namespace ZenvaRen.Core.ViewModels.Rewards;

/// <summary>
/// One reward the user has claimed (or its bonus), with this month's state.
/// </summary>
public class RewardClaimViewModel : BaseViewModel
{
    /// <summary>
    /// Claim statuses are compared with ==, so they must match these texts exactly, including case.
    /// </summary>
    private const string ActiveStatus = "Active";
    private const string ExpiredStatus = "Expired";

    public RewardClaimViewModel(IRewardClaim claim)
    {
        Claim = claim;
    }

    public string Name => Claim.Name;

    public string ShortName => Claim.ShortName;

    /// <summary>
    /// HTML.
    /// </summary>
    public string Description => Claim.ShortDescription;

    /// <summary>
    /// The vehicle or home the reward came with.
    /// </summary>
    public string ProductIdentifier => Claim.RegNumber ?? Claim.Postcode;

    /// <summary>
    /// Any claim with a registration number counts as car; every other claim counts as home, even
    /// one with no postcode.
    /// </summary>
    public PolicyType PolicyType => Claim.RegNumber != null ? PolicyType.Car : PolicyType.Home;

    public string MainImage => Claim.Images?.Main;

    public string LogoImage => Claim.Images?.Logo;

    public bool IsBonus => Claim is RewardClaimBonus;

    /// <summary>
    /// A claim whose Expires has no value is never expired by date here, only by the Expired
    /// status.
    /// </summary>
    public bool IsExpired => Claim.Status == ExpiredStatus || Claim.Expires <= DateTime.UtcNow;

    public string StatusIcon => Claim.StatusIconLink;

    public string StatusLabel => Claim.StatusLabel;

    public string StatusTooltip => Claim.StatusTooltip;

    public string StatusTooltipLink => Claim.StatusTooltipLink;

    /// <summary>
    /// An active reward with a way to redeem it shows its code in the app.
    /// </summary>
    public bool CanCurrentlyRedeemInApp => Claim.Status == ActiveStatus && !IsExpired
        && !string.IsNullOrEmpty(Claim.Settings?.RedemptionType);

    public MonthlyRewardStatus? CurrentMonthlyRewardStatus => CurrentMonth?.Status;

    public DateTime? CurrentMonthlyRewardStatusDate => CurrentMonth?.ActivationDate.ToLocalTime();

    /// <summary>
    /// Upcoming, Expired and Inactive all fall to the not-available text. The label is null when
    /// the claim has no month that matches now.
    /// </summary>
    public string CurrentMonthlyRewardStatusLabel => CurrentMonth == null ? null : string.Format(Strings.RewardThisMonth, CurrentMonth.Status switch
    {
        MonthlyRewardStatus.ReadyToActivate => Strings.RewardReadyToActivate,
        MonthlyRewardStatus.Redeemed => Strings.RewardActivated,
        MonthlyRewardStatus.Used => Strings.RewardUsed,
        _ => Strings.RewardNotAvailable
    });

    /// <summary>
    /// Only an activated month (Redeemed or Used) has an activation time worth showing. For the
    /// other statuses ActivationDate is just the start of the month.
    /// </summary>
    public string CurrentMonthlyRewardStatusDateLabel => CurrentMonth?.Status is MonthlyRewardStatus.Redeemed or MonthlyRewardStatus.Used
        ? string.Format(Strings.RewardActivatedOn, CurrentMonthlyRewardStatusDate)
        : null;

    internal IRewardClaim Claim { get; }

    /// <summary>
    /// This month's reward; null outside the reward's life.
    /// </summary>
    internal MonthlyRewardViewModel CurrentMonth { get; set; }

    /// <summary>
    /// The key of the reward's monthly activations.
    /// </summary>
    internal string ActivationKey => Claim.Id.ToString();
}

public class RewardClaimViewModelFactory : IFactory<RewardClaimViewModel, IRewardClaim>
{
    private readonly IFactory<IEnumerable<MonthlyRewardViewModel>, RewardClaimViewModel> monthlyRewardViewModelFactory;

    public RewardClaimViewModelFactory(IFactory<IEnumerable<MonthlyRewardViewModel>, RewardClaimViewModel> monthlyRewardViewModelFactory)
    {
        this.monthlyRewardViewModelFactory = monthlyRewardViewModelFactory;
    }

    public RewardClaimViewModel Create(IRewardClaim param)
    {
        var viewModel = new RewardClaimViewModel(param);
        var thisMonth = MonthlyRewardViewModelFactory.MonthOf(DateTime.Now);
        // CurrentMonth is assigned after the view model exists because the monthly factory reads
        // that view model. The factory only reads CanCurrentlyRedeemInApp and ActivationKey, which
        // do not depend on CurrentMonth. FirstOrDefault gives null when the reward was created
        // after this month or expired before it.
        viewModel.CurrentMonth = monthlyRewardViewModelFactory.Create(viewModel).FirstOrDefault(month => month.Date == thisMonth);
        return viewModel;
    }
}

/// <summary>
/// The rewards that came with one product.
/// </summary>
public class RewardClaimGroupViewModel
{
    public RewardClaimGroupViewModel(IList<RewardClaimViewModel> rewardClaims)
    {
        RewardClaims = rewardClaims;
    }

    public string DetailText => PolicyType == PolicyType.Car ? Strings.RewardsForVehicle : Strings.RewardsForHome;

    /// <summary>
    /// An empty group has a null identifier and type Unknown, so DetailText falls back to the home
    /// text.
    /// </summary>
    public string ProductIdentifier => RewardClaims.FirstOrDefault()?.ProductIdentifier;

    public PolicyType PolicyType => RewardClaims.FirstOrDefault()?.PolicyType ?? PolicyType.Unknown;

    public IList<RewardClaimViewModel> RewardClaims { get; }
}

/// <summary>
/// Makes the group of one product's claims; each claim is followed by its bonus.
/// </summary>
public class RewardClaimGroupViewModelFactory : IFactory<RewardClaimGroupViewModel, IEnumerable<RewardClaim>>
{
    private readonly IFactory<RewardClaimViewModel, IRewardClaim> rewardClaimViewModelFactory;

    public RewardClaimGroupViewModelFactory(IFactory<RewardClaimViewModel, IRewardClaim> rewardClaimViewModelFactory)
    {
        this.rewardClaimViewModelFactory = rewardClaimViewModelFactory;
    }

    /// <summary>
    /// For claims A (with bonus B) and C, the list becomes A, B, C, and each entry is built by the
    /// claim view model factory.
    /// </summary>
    public RewardClaimGroupViewModel Create(IEnumerable<RewardClaim> param)
        => new(param.SelectMany(claim => claim.Bonus == null ? new IRewardClaim[] { claim } : new IRewardClaim[] { claim, claim.Bonus })
            .Select(rewardClaimViewModelFactory.Create).ToList());
}
