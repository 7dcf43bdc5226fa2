/*
 * Builds the item template for tappable settings rows: each row is a new SettingsCard bound by
 * name to the item's Title, TappedCommand and Description.
 */
using ZenvaRen.Core.ViewModels.Settings;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using System.ComponentModel;
using ZenvaRen.Mobile.UIComponents.Cards;

namespace ZenvaRen.Mobile.Pages;

public partial class SettingsPage : LoginBasedPage, IMainTabbedPage
{
    private static DataTemplate CreateTappableSettingsOptionTemplate()
    {
        return new DataTemplate(() =>
        {
            var card = new SettingsCard();
            // Paths are plain strings resolved against each row's BindingContext, so renaming a
            // view model property leaves the card blank rather than failing to compile.
            card.SetBinding(SettingsCard.TitleProperty, new Binding("Title"));
            card.SetBinding(SettingsCard.CommandProperty, new Binding("TappedCommand"));
            card.SetBinding(SettingsCard.SubtitleProperty, new Binding("Description"));
            return card;
        });
    }
}
