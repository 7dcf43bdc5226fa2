/*
 * Builds the gift row template for the rewards list, giving each item a RewardGift card bound to
 * its short name, short description and logo.
 */
using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Mobile.UIComponents.Cards;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages.Rewards
{
    public partial class RewardsListPage : BaseAuthenticatedPage, IMainTabbedPage
    {
        private static DataTemplate CreateGiftTemplate()
        {
            // The factory lambda runs for each item the list creates, so every row gets its own
            // card.
            return new DataTemplate(() =>
            {
                var header = new RewardGift();
                header.SetBinding(RewardGift.GiftTitleProperty, nameof(Gift.ShortName));
                header.SetBinding(RewardGift.HtmlContentProperty, nameof(Gift.ShortDescription));
                // A dotted path: the icon is read from Logo on the item's Images property.
                header.SetBinding(RewardGift.IconProperty, "Images.Logo");
                return header;
            });
        }
    }
}
