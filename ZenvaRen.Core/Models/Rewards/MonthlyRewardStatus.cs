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
    Redeemed
}

/// <summary>
/// The user's reward claims and gifts, as cached for a day.
/// </summary>
public class RewardClaimsAndGifts
{
}
