/*
 * Fixed texts for the rewards screens. Those with {0} are composite format strings: the argument
 * goes in that place, formatted as a date where a suffix such as :MMMM follows.
 */
namespace ZenvaRen.Core;

/// <summary>
/// The texts of the rewards view models.
/// </summary>
public static partial class Strings
{
    public const string RewardsForVehicle = "Rewards for your vehicle";
    public const string RewardsForHome = "Rewards for your home";
    public const string RewardThisMonth = "This month: {0}";
    public const string RewardReadyToActivate = "ready to activate";
    public const string RewardActivated = "activated";
    public const string RewardUsed = "used";
    public const string RewardNotAvailable = "not available";
    public const string RewardActivatedOn = "Activated {0:dd MMM HH:mm}";
    /// <summary>
    /// Only the month name of the date argument is shown.
    /// </summary>
    public const string ActivateRewardMessage = "Activate your {0:MMMM} reward now? Its code works for a day.";
}
