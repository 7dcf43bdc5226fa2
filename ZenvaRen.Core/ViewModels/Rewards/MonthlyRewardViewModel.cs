using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.Rewards;
using ZenvaRen.Core.Services.Repositories;

namespace ZenvaRen.Core.ViewModels.Rewards;

/// <summary>
/// One month of a reward: each month the reward can be activated once.
/// </summary>
public class MonthlyRewardViewModel
{
    public MonthlyRewardViewModel(DateTime date, MonthlyRewardStatus status, DateTime activationDate)
    {
        Date = date;
        Status = status;
        ActivationDate = activationDate;
    }

    /// <summary>
    /// The first day of the month.
    /// </summary>
    public DateTime Date { get; }

    public MonthlyRewardStatus Status { get; }

    /// <summary>
    /// UTC; when the month's code was activated, else the start of the month.
    /// </summary>
    public DateTime ActivationDate { get; }
}

/// <summary>
/// The months of a reward's life. Past months have gone; this month is ready to activate while
/// the reward can be redeemed in the app, and redeemed once activated until its code expires.
/// </summary>
public class MonthlyRewardViewModelFactory : IFactory<IEnumerable<MonthlyRewardViewModel>, RewardClaimViewModel>
{
    private readonly IMonthlyActivatedCacheRepository<RewardCode> rewardCodeRepository;

    public MonthlyRewardViewModelFactory(IMonthlyActivatedCacheRepository<RewardCode> rewardCodeRepository)
    {
        this.rewardCodeRepository = rewardCodeRepository;
    }

    public IEnumerable<MonthlyRewardViewModel> Create(RewardClaimViewModel param)
    {
        var now = DateTime.Now;
        var thisMonth = MonthOf(now);
        var activation = rewardCodeRepository.Get(param.ActivationKey);
        var months = new List<MonthlyRewardViewModel>();
        var end = param.Claim.Expires?.ToLocalTime() ?? thisMonth.AddMonths(1);
        for (var month = MonthOf(param.Claim.Created.ToLocalTime()); month < end; month = month.AddMonths(1))
        {
            var status = month > thisMonth ? MonthlyRewardStatus.Upcoming
                : month < thisMonth ? MonthlyRewardStatus.Expired
                : activation != null ? activation.Value.Expires > DateTime.UtcNow ? MonthlyRewardStatus.Redeemed : MonthlyRewardStatus.Used
                : param.CanCurrentlyRedeemInApp ? MonthlyRewardStatus.ReadyToActivate
                : MonthlyRewardStatus.Inactive;
            var activationDate = month == thisMonth && activation != null ? activation.ActivatedAt : month;
            months.Add(new MonthlyRewardViewModel(month, status, activationDate.ToUniversalTime()));
        }
        return months;
    }

    internal static DateTime MonthOf(DateTime date) => new(date.Year, date.Month, 1);
}

/// <summary>
/// A month's reward code.
/// </summary>
public class RewardCodeViewModel
{
    public RewardCodeViewModel(string code, DateTime activationExpiryDate, DateTime date)
    {
        Code = code;
        ActivationExpiryDate = activationExpiryDate;
        Date = date;
    }

    public string Code { get; }

    /// <summary>
    /// When the code stops working.
    /// </summary>
    public DateTime ActivationExpiryDate { get; }

    /// <summary>
    /// When the code was activated.
    /// </summary>
    public DateTime Date { get; }
}

public class RewardCodeViewModelFactory : IFactory<RewardCodeViewModel, MonthlyActivatedCachedValue<RewardCode>>
{
    public RewardCodeViewModel Create(MonthlyActivatedCachedValue<RewardCode> param)
        => new(param.Value.Value, param.Value.Expires.ToLocalTime(), param.ActivatedAt);
}
