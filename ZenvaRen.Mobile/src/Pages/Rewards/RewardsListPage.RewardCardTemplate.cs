/*
 * Builds the item template for the rewards list, where each item becomes a RewardCard whose
 * properties bind to that item's fields. IsActive and the tap command come from the page instead.
 * A tap runs the page view model's GoToClaimPageCommand with the tapped item, but only while
 * HasLink is true. HasLink is true when the item has a non-empty tooltip link or can be redeemed
 * in the app.
 */
using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.Rewards;
using Autofac;
using CommunityToolkit.Maui.Converters;
using ZenvaRen.Core;
using CommunityToolkit.Maui.Behaviors;
using ZenvaRen.Mobile.Behaviors;
using ZenvaRen.Mobile.UIComponents.Cards;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages.Rewards;

public partial class RewardsListPage : BaseAuthenticatedPage, IMainTabbedPage
{
    private DataTemplate CreateRewardCardTemplate()
    {
        // The factory runs for each card it creates, so every card gets its own behavior and
        // bindings.
        return new DataTemplate(() =>
        {
            var rewardCard = new RewardCard { StyleId = "rewardCard" };

            rewardCard.SetBinding(RewardCard.CurrentMonthlyRewardStatusProperty, new Binding("CurrentMonthlyRewardStatus"));
            rewardCard.SetBinding(RewardCard.CurrentMonthlyRewardStatusDateProperty, new Binding("CurrentMonthlyRewardStatusDate"));
            rewardCard.SetBinding(RewardCard.CurrentMonthlyRewardStatusDateLabelProperty, new Binding("CurrentMonthlyRewardStatusDateLabel"));
            rewardCard.SetBinding(RewardCard.CurrentMonthlyRewardStatusLabelProperty, new Binding("CurrentMonthlyRewardStatusLabel"));
            rewardCard.SetBinding(RewardCard.HeroImageProperty, new Binding("MainImage"));
            rewardCard.SetBinding(RewardCard.IconProperty, new Binding("LogoImage"));
            // With source: this, the binding reads from the page rather than the reward item, so
            // all cards follow the page's IsActive.
            rewardCard.SetBinding(RewardCard.IsActiveProperty, new Binding("IsActive", source: this));
            rewardCard.SetBinding(RewardCard.IsBonusProperty, new Binding("IsBonus"));
            rewardCard.SetBinding(RewardCard.IsExpiredProperty, new Binding("IsExpired"));
            rewardCard.SetBinding(RewardCard.RewardTitleProperty, new Binding("Name"));
            rewardCard.SetBinding(RewardCard.StatusIconProperty, new Binding("StatusIcon"));
            rewardCard.SetBinding(RewardCard.StatusLabelTextProperty, new Binding("StatusLabel"));
            rewardCard.SetBinding(RewardCard.StatusLabelTooltipProperty, new Binding("StatusTooltip"));

            var touchBehavior = new WeldarenTouchBehavior();
            // The path goes through the page's BindingContext because the card's context is the
            // reward item, and "." passes that item as the parameter.
            touchBehavior.SetBinding(TouchBehavior.CommandProperty, new Binding("BindingContext.GoToClaimPageCommand", source: this));
            touchBehavior.SetBinding(TouchBehavior.CommandParameterProperty, new Binding("."));
            // For example, an item with an empty StatusTooltipLink and CanCurrentlyRedeemInApp
            // false gets HasLink false, so taps are ignored.
            touchBehavior.SetBinding(TouchBehavior.IsEnabledProperty, new Binding("HasLink", source: rewardCard));
            rewardCard.Behaviors.Add(touchBehavior);

            var hasLinkBinding = new MultiBinding
            {
                Converter = (IMultiValueConverter)FindResource("AnyTrueConverter")
            };
            hasLinkBinding.Bindings.Add(new Binding("StatusTooltipLink", converter: (IValueConverter)FindResource("IsStringNotNullOrEmptyConverter")));
            hasLinkBinding.Bindings.Add(new Binding("CanCurrentlyRedeemInApp"));
            rewardCard.SetBinding(RewardCard.HasLinkProperty, hasLinkBinding);

            return rewardCard;
        });
    }

    private object FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        // A null Application.Current compares as not true, so a key found in neither dictionary
        // yields null.
        return Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
    }
}
