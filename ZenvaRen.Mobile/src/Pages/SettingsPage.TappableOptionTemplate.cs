/*
 * Supplies a data template that shows each tappable settings option as a card, with its title and
 * tap command bound to the item's view model.
 */
using ZenvaRen.Core.ViewModels.Settings;
using ZenvaRen.Mobile.UIComponents.Cards;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages;

public partial class SettingsPage : LoginBasedPage, IMainTabbedPage
{
    private DataTemplate TappableSettingsOptionTemplate { get; } = new DataTemplate(() =>
    {
        // The factory runs each time the template is applied, so each option gets its own card.
        var card = new SettingsCard();
        card.SetBinding(SettingsCard.TitleProperty, nameof(TappableSettingsOptionViewModel.Title));
        card.SetBinding(SettingsCard.CommandProperty, nameof(TappableSettingsOptionViewModel.TappedCommand));
        return card;
    });
}
