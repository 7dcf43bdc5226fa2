/*
 * Wraps the reward tile's bindable properties in typed CLR accessors so XAML and code can both set
 * them. Every getter and setter goes straight through GetValue and SetValue, so a binding and a
 * direct assignment write to the same store and raise the same change notification.
 */
using ZenvaRen.Core.Models.Rewards;

namespace ZenvaRen.Mobile.UIComponents.Cards;

/// <summary>
/// A reward tile: hero image with the partner logo, the reward name and its status; a chevron
/// shows when the card leads somewhere (HasLink), and an expired reward is dimmed.
/// </summary>
public partial class RewardCard
{
    /// <summary>
    /// InitializeComponent loads the card's XAML-defined layout and has to run before the card is
    /// shown.
    /// </summary>
    public RewardCard()
    {
        InitializeComponent();
    }

    public ImageSource Icon { get => (ImageSource)GetValue(IconProperty); set => SetValue(IconProperty, value); }

    public ImageSource HeroImage { get => (ImageSource)GetValue(HeroImageProperty); set => SetValue(HeroImageProperty, value); }

    public bool IsBonus { get => (bool)GetValue(IsBonusProperty); set => SetValue(IsBonusProperty, value); }

    public bool IsActive { get => (bool)GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }

    public bool IsExpired { get => (bool)GetValue(IsExpiredProperty); set => SetValue(IsExpiredProperty, value); }

    public bool HasLink { get => (bool)GetValue(HasLinkProperty); set => SetValue(HasLinkProperty, value); }

    public string RewardTitle { get => (string)GetValue(RewardTitleProperty); set => SetValue(RewardTitleProperty, value); }

    public string StatusLabelText { get => (string)GetValue(StatusLabelTextProperty); set => SetValue(StatusLabelTextProperty, value); }

    public string StatusLabelTooltip { get => (string)GetValue(StatusLabelTooltipProperty); set => SetValue(StatusLabelTooltipProperty, value); }

    public string StatusIcon { get => (string)GetValue(StatusIconProperty); set => SetValue(StatusIconProperty, value); }

    public string CurrentMonthlyRewardStatusLabel { get => (string)GetValue(CurrentMonthlyRewardStatusLabelProperty); set => SetValue(CurrentMonthlyRewardStatusLabelProperty, value); }

    /// <summary>
    /// The cast is to the nullable MonthlyRewardStatus?, so an unset or cleared value comes back as
    /// null. A cast to the plain enum would throw on a null.
    /// </summary>
    public MonthlyRewardStatus? CurrentMonthlyRewardStatus { get => (MonthlyRewardStatus?)GetValue(CurrentMonthlyRewardStatusProperty); set => SetValue(CurrentMonthlyRewardStatusProperty, value); }

    /// <summary>
    /// The same nullable cast lets the date read as null when no date has been given.
    /// </summary>
    public DateTime? CurrentMonthlyRewardStatusDate { get => (DateTime?)GetValue(CurrentMonthlyRewardStatusDateProperty); set => SetValue(CurrentMonthlyRewardStatusDateProperty, value); }

    public string CurrentMonthlyRewardStatusDateLabel { get => (string)GetValue(CurrentMonthlyRewardStatusDateLabelProperty); set => SetValue(CurrentMonthlyRewardStatusDateLabelProperty, value); }
}
