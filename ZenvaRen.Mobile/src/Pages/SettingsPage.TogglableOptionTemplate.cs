/*
 * Builds the data template that shows each togglable settings option as a toggle card bound to its
 * title, toggled state and description.
 */
using System.Reactive.Linq;

using CommunityToolkit.Maui.Extensions;

using ZenvaRen.Core;
using ZenvaRen.Core.ViewModels.Settings;
using ZenvaRen.Mobile.UIComponents.Cards;


namespace ZenvaRen.Mobile.Pages;
public partial class SettingsPage : LoginBasedPage, IMainTabbedPage {
	private static DataTemplate CreateTogglableOptionTemplate() {
		// The factory makes a new card each time the template is instantiated.
		return new DataTemplate(() => {
			var toggleCard = new ToggleCard();
			// Bindings give only property names, so they resolve against the card's binding
			// context, the option's view model.
			toggleCard.SetBinding(ToggleCard.TitleProperty, new Binding(nameof(TogglableSettingsOptionViewModel.Title)));
			toggleCard.SetBinding(ToggleCard.IsToggledProperty, new Binding(nameof(TogglableSettingsOptionViewModel.IsToggled)));
			toggleCard.SetBinding(ToggleCard.SubtitleProperty, new Binding(nameof(TogglableSettingsOptionViewModel.Description)));
			return toggleCard;
		});
	}
}
