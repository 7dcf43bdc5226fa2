/*
 * Code-behind for a Grid separator whose content comes only from its XAML markup.
 */
using Microsoft.Maui.Controls;
namespace ZenvaRen.Mobile.UIComponents.Dividers;
public partial class DashboardReminderCardsSeparator : Grid
{
	public DashboardReminderCardsSeparator()
	{
		InitializeComponent();
	}
}
