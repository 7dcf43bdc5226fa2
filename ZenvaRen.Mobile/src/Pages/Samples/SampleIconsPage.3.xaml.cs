/*
 * Lays out a sample page of product icons, where each item gets a caption and a horizontally
 * scrolling row showing the same product in all eight icon variants.
 */
using System.Collections.Generic;
using ZenvaRen.Mobile.UIComponents.Icons;
using ZenvaRen.Mobile.ViewModels;
using ZenvaRen.Mobile.ViewModels.Samples;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages.Samples;



/// <summary>
/// Sample Icons page.
/// </summary>
public partial class SampleIconsPage : ScrollingPage
{
	/// <summary>
	/// The order of this array is the left-to-right order of the icons in each row.
	/// </summary>
	private static readonly ProductIconVariants[] IconVariants =
	{
		ProductIconVariants.Primary_32,
		ProductIconVariants.White_32,
		ProductIconVariants.ProductColour_32,
		ProductIconVariants.Outlined_32,
		ProductIconVariants.Primary_48,
		ProductIconVariants.White_48,
		ProductIconVariants.ProductColour_48,
		ProductIconVariants.ProductColourOnPrimary_48,
	};

	public SampleIconsPage()
	{
		this.InitializeComponent();
	}

	/// <summary>
	/// Builds the item shown for one product: a caption and a row with the product icon in every variant.
	/// </summary>
	private static View LoadIconTemplate()
	{
		var title = new Label
		{
			StyleClass = new List<string> { "MobileDefaultSemibold" },
		};
		// Binding to "." uses the item itself, so the caption reads "ProductIcon | " followed by
		// the item's string form.
		title.SetBinding(Label.TextProperty, new Binding(".", stringFormat: "ProductIcon | {0}"));

		var icons = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			Spacing = 6,
		};

		foreach (var variant in IconVariants)
		{
			var icon = new ProductIcon();
			// The variant is fixed per icon, while the product comes from the binding context, so
			// all icons in one row show the same product.
			icon.SetValue(ProductIcon.IconVariantProperty, variant);
			icon.SetBinding(ProductIcon.ProductVariantProperty, new Binding("."));
			icons.Children.Add(icon);
		}

		// A negative horizontal margin offset by equal padding lets the row scroll edge to edge,
		// while the first icon still lines up with the caption.
		var scroller = new ScrollView
		{
			Margin = new Thickness(-16, 0),
			Padding = new Thickness(16, 0),
			Orientation = ScrollOrientation.Horizontal,
			VerticalScrollBarVisibility = ScrollBarVisibility.Never,
			Content = icons,
		};

		var root = new StackLayout
		{
			Spacing = 6,
		};
		root.Children.Add(title);
		root.Children.Add(scroller);
		return root;
	}
}
