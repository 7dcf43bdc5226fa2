/*
 * Declares the bindable properties of a reward card view, so that XAML can bind and style its
 * icon, title, hero image, status label and tooltip, link flag, and the current monthly reward
 * status with its date. Each property is registered with its name taken through nameof, a value
 * type, and RewardCard as owner. No default value, binding mode or change callback is passed, so
 * every property starts at its type's default and binds one way.
 */
using ZenvaRen.Core.Models.Rewards;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class RewardCard : ContentView
{
	public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(RewardCard));
	/// <summary>
	/// As with the other bool properties here, an unset value reads as false.
	/// </summary>
	public static readonly BindableProperty IsBonusProperty = BindableProperty.Create(nameof(IsBonus), typeof(bool), typeof(RewardCard));
	public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(nameof(IsActive), typeof(bool), typeof(RewardCard));
	public static readonly BindableProperty IsExpiredProperty = BindableProperty.Create(nameof(IsExpired), typeof(bool), typeof(RewardCard));
	public static readonly BindableProperty RewardTitleProperty = BindableProperty.Create(nameof(RewardTitle), typeof(string), typeof(RewardCard));
	public static readonly BindableProperty HeroImageProperty = BindableProperty.Create(nameof(HeroImage), typeof(ImageSource), typeof(RewardCard));
	public static readonly BindableProperty StatusLabelTextProperty = BindableProperty.Create(nameof(StatusLabelText), typeof(string), typeof(RewardCard));
	public static readonly BindableProperty StatusLabelTooltipProperty = BindableProperty.Create(nameof(StatusLabelTooltip), typeof(string), typeof(RewardCard));
	public static readonly BindableProperty HasLinkProperty = BindableProperty.Create(nameof(HasLink), typeof(bool), typeof(RewardCard));
	public static readonly BindableProperty StatusIconProperty = BindableProperty.Create(nameof(StatusIcon), typeof(string), typeof(RewardCard));
	public static readonly BindableProperty CurrentMonthlyRewardStatusLabelProperty = BindableProperty.Create(nameof(CurrentMonthlyRewardStatusLabel), typeof(string), typeof(RewardCard));
	/// <summary>
	/// The nullable enum type lets this property hold null, its default, as well as a
	/// MonthlyRewardStatus value.
	/// </summary>
	public static readonly BindableProperty CurrentMonthlyRewardStatusProperty = BindableProperty.Create(nameof(CurrentMonthlyRewardStatus), typeof(MonthlyRewardStatus?), typeof(RewardCard));
	/// <summary>
	/// Being DateTime?, this property starts as null rather than DateTime.MinValue.
	/// </summary>
	public static readonly BindableProperty CurrentMonthlyRewardStatusDateProperty = BindableProperty.Create(nameof(CurrentMonthlyRewardStatusDate), typeof(DateTime?), typeof(RewardCard));
	public static readonly BindableProperty CurrentMonthlyRewardStatusDateLabelProperty = BindableProperty.Create(nameof(CurrentMonthlyRewardStatusDateLabel), typeof(string), typeof(RewardCard));
}
