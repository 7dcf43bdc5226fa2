/*
 * Builds one QuoteCard for each item the template shows, binding the card's properties to
 * same-named paths on the item that becomes its BindingContext. The one exception is
 * ProductVariant, which reads PolicyType through a converter found by its resource key. The key is
 * searched first in the resources of each element in parentValues, in order, and then in the
 * application's resources. This search runs again for every card built.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using ZenvaRen.Mobile.UIComponents.Cards;

namespace ZenvaRen.Mobile.UIComponents.Tabs.Quotes
{
    public partial class QuoteTabViewItem : ContentView
    {
        private sealed partial class QuoteCardTemplateLoader
        {
            internal object LoadDataTemplate()
            {
                var card = new QuoteCard();
                // A fresh name scope for each card keeps names registered inside one card apart
                // from those in other cards.
                NameScope.SetNameScope(card, new NameScope());

                card.SetBinding(QuoteCard.FormattedQuoteDateProperty, new Binding("FormattedQuoteDate"));
                card.SetBinding(QuoteCard.IconImageVariantProperty, new Binding("IconImageVariant"));
                card.SetBinding(QuoteCard.IsInitialStateProperty, new Binding("IsInitialState"));
                card.SetBinding(QuoteCard.IsPendingProperty, new Binding("IsPending"));
                card.SetBinding(QuoteCard.PricesProperty, new Binding("Prices"));
                card.SetBinding(QuoteCard.PricesTitleProperty, new Binding("PricesTitle"));
                card.SetBinding(QuoteCard.PrimaryCommandProperty, new Binding("PrimaryCommand"));
                card.SetBinding(QuoteCard.PrimaryLabelProperty, new Binding("PrimaryLabel"));
                card.SetBinding(QuoteCard.ProductTitleProperty, new Binding("ProductTitle"));

                object converter = null;
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources.TryGetValue("PolicyTypeToProductVariantConverter", out converter))
                    {
                        break;
                    }
                }
                // Reached when no parent holds the key. A failed TryGetValue leaves converter
                // null, and a null Application.Current skips the lookup entirely, leaving it null.
                if (converter == null)
                {
                    Application.Current?.Resources.TryGetValue("PolicyTypeToProductVariantConverter", out converter);
                }
                // If no converter is found, or the resource found is not an IValueConverter, the
                // as cast gives null and PolicyType passes through unconverted.
                card.SetBinding(QuoteCard.ProductVariantProperty, new Binding("PolicyType", converter: converter as IValueConverter));

                card.SetBinding(QuoteCard.QuoteDateProperty, new Binding("QuoteDate"));
                card.SetBinding(QuoteCard.QuoteOverviewDetailsProperty, new Binding("QuoteOverviewDetails"));
                card.SetBinding(QuoteCard.QuoteSummaryProperty, new Binding("QuoteSummary"));
                card.SetBinding(QuoteCard.SecondaryLabelProperty, new Binding("SecondaryLabel"));
                card.SetBinding(QuoteCard.TertiaryLabelProperty, new Binding("TertiaryLabel"));
                card.SetBinding(QuoteCard.ViewAndEditDetailsCommandProperty, new Binding("ViewAndEditDetailsCommand"));
                return card;
            }
        }
    }
}
