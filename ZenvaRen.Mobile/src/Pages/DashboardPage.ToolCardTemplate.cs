/*
 * Builds the dashboard's tool card template: each item gets a new ToolCard whose title, subtitle,
 * command and variant bind by name to the item's ToolViewModel.
 */
using System.Buffers.Text;
using System.ComponentModel;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Maui.Controls;
using ZenvaRen.Core.ViewModels.Tools;
using ZenvaRen.Mobile.UIComponents.Cards;

namespace ZenvaRen.Mobile.Pages
{
	public partial class DashboardPage : ScrollingPage, IMainTabbedPage
	{
		private static DataTemplate CreateToolCardTemplate()
		{
			// The factory runs for each item view created, so no ToolCard is shared between items.
			return new DataTemplate(() =>
			{
				var toolCard = new ToolCard();
				toolCard.SetBinding(ToolCard.TitleProperty, nameof(ToolViewModel.Title));
				toolCard.SetBinding(ToolCard.SelectedCommandProperty, nameof(ToolViewModel.SelectedCommand));
				// The subtitle reads Description, since the view model has no Subtitle path.
				toolCard.SetBinding(ToolCard.SubtitleProperty, nameof(ToolViewModel.Description));
				toolCard.SetBinding(ToolCard.ToolVariantProperty, nameof(ToolViewModel.ToolType));
				return toolCard;
			});
		}
	}
}
