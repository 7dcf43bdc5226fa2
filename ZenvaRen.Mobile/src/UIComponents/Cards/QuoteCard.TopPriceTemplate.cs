/*
 * Builds a template that creates a TopPrice view for each item, binding it to both the card and
 * the item.
 */
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.Cards
{
    public partial class QuoteCard : ContentView
    {
        private DataTemplate CreateTopPriceTemplate()
        {
            // The factory runs once per templated item, so each item gets its own TopPrice view.
            return new DataTemplate(() =>
            {
                var topPrice = new TopPrice();
                // With source set to the card, this binding reads the card's PrimaryCommand rather
                // than the item's.
                topPrice.SetBinding(TopPrice.CommandProperty, new Binding("PrimaryCommand", source: this));
                // With no source, this binding resolves against the templated item's binding
                // context.
                topPrice.SetBinding(TopPrice.FormattedPriceProperty, new Binding("FormattedPrice"));
                topPrice.SetBinding(TopPrice.ProductVariantProperty, new Binding("ProductVariant", source: this));
                topPrice.SetBinding(TopPrice.ProviderProperty, new Binding("BrandName"));
                topPrice.SetBinding(TopPrice.ProviderImageUrlProperty, new Binding("BrandLogoUrl"));
                return topPrice;
            });
        }
    }
}
