using ZenvaRen.Api.SDK.MobileBFF.Rewards;

namespace ZenvaRen.Core.Models.Rewards;

public enum MonthlyRewardStatus
{
    Active,
    Available,
    Upcoming,
    Used,
    Expired,
    Inactive,
    ReadyToActivate,
    Redeemed,
    Missed,

    /// <summary>
    /// States the sample reward cards show; the rewards pages never set them.
    /// </summary>
    Claimed,
    NotEligible,
    Locked
}

/// <summary>
/// The user's reward claims and gifts, as cached for a day.
/// </summary>
public class RewardClaimsAndGifts
{
    public RewardClaim[] Claims { get; set; }

    public Gift[] Gifts { get; set; }

    public bool HasCurrentValidQuote { get; set; }

    public bool HasPreviousValidQuote { get; set; }

    public string RewardsLink { get; set; }
}
