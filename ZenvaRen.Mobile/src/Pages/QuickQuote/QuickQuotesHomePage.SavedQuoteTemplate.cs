/*
 * Builds the saved-quote item template, where each card's tap command comes from the page's
 * binding context and its displayed values come from the item.
 */
using ZenvaRen.Mobile.UIComponents.Cards;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages.QuickQuote
{
    public partial class QuickQuotesHomePage : LoginBasedPage, IMainTabbedPage
    {
        private DataTemplate CreateSavedQuoteTemplate()
        {
            // The factory runs once per rendered item, so each item gets its own card.
            return new DataTemplate(() =>
            {
                SavedQuickQuoteDetailsCard savedQuickQuoteDetailsCard = new SavedQuickQuoteDetailsCard();
                // Setting the source to the page makes this path resolve against the page, not the
                // item, which has no such command.
                savedQuickQuoteDetailsCard.SetBinding(SavedQuickQuoteDetailsCard.CommandProperty, new Binding("BindingContext.OpenSavedQuoteCommand", source: this));
                // The "." path passes the whole item to the command.
                savedQuickQuoteDetailsCard.SetBinding(SavedQuickQuoteDetailsCard.CommandParameterProperty, new Binding("."));
                savedQuickQuoteDetailsCard.SetBinding(SavedQuickQuoteDetailsCard.CreatedDateProperty, new Binding("RequestStartTime"));
                savedQuickQuoteDetailsCard.SetBinding(SavedQuickQuoteDetailsCard.LowestAnnualPriceProperty, new Binding("FirstIsolatedQuickQuote.AnnualPremium"));
                savedQuickQuoteDetailsCard.SetBinding(SavedQuickQuoteDetailsCard.QuoteTypeProperty, new Binding("QuoteType"));
                savedQuickQuoteDetailsCard.SetBinding(SavedQuickQuoteDetailsCard.RegistrationProperty, new Binding("Registration"));
                return savedQuickQuoteDetailsCard;
            });
        }
    }
}
