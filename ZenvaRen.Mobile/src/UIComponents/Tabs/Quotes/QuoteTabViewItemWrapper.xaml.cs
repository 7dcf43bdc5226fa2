/*
 * A MAUI content view whose child layout is built from its XAML markup by InitializeComponent.
 */
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.Tabs.Quotes;

public partial class QuoteTabViewItemWrapper : ContentView
{
	public QuoteTabViewItemWrapper()
	{
		InitializeComponent();
	}
}
