/*
 * Backs a XAML navigation bar with bindable properties for a title, title size, subtitle, optional
 * left and right views and a flag for the left view, so pages can set them from markup or
 * bindings. The only logic beyond the property store swaps the title label's style classes when
 * TitleSize changes.
 */
using System.Runtime.CompilerServices;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Graphics;

namespace ZenvaRen.Mobile.Views.Common;

public partial class CustomNavigationBar
{
	public static readonly BindableProperty TitleProperty =
		BindableProperty.Create(
			nameof(Title),
			typeof(string),
			typeof(CustomNavigationBar));

	/// <summary>
	/// Defaults to Small, so a bar that never changes TitleSize raises no change and its label is
	/// never restyled here.
	/// </summary>
	public static readonly BindableProperty TitleSizeProperty =
		BindableProperty.Create(
			nameof(TitleSize),
			typeof(NavigationBarTitleSize),
			typeof(CustomNavigationBar),
			NavigationBarTitleSize.Small);

	public static readonly BindableProperty SubtitleProperty =
		BindableProperty.Create(
			nameof(Subtitle),
			typeof(string),
			typeof(CustomNavigationBar));

	public static readonly BindableProperty LeftBarItemProperty =
		BindableProperty.Create(
			nameof(LeftBarItem),
			typeof(View),
			typeof(CustomNavigationBar));

	public static readonly BindableProperty ShowLeftBarItemProperty =
		BindableProperty.Create(
			nameof(ShowLeftBarItem),
			typeof(bool),
			typeof(CustomNavigationBar),
			true);

	public static readonly BindableProperty RightBarItemProperty =
		BindableProperty.Create(
			nameof(RightBarItem),
			typeof(View),
			typeof(CustomNavigationBar));

	public CustomNavigationBar()
	{
		// This creates TitleLabel, which OnPropertyChanged uses, so it must run before any
		// property change can reach that code.
		InitializeComponent();
	}

	public string Title
	{
		get => (string)GetValue(TitleProperty);
		set => SetValue(TitleProperty, value);
	}

	public NavigationBarTitleSize TitleSize
	{
		get => (NavigationBarTitleSize)GetValue(TitleSizeProperty);
		set => SetValue(TitleSizeProperty, value);
	}

	public string Subtitle
	{
		get => (string)GetValue(SubtitleProperty);
		set => SetValue(SubtitleProperty, value);
	}

	public View LeftBarItem
	{
		get => (View)GetValue(LeftBarItemProperty);
		set => SetValue(LeftBarItemProperty, value);
	}

	public bool ShowLeftBarItem
	{
		get => (bool)GetValue(ShowLeftBarItemProperty);
		set => SetValue(ShowLeftBarItemProperty, value);
	}

	public View RightBarItem
	{
		get => (View)GetValue(RightBarItemProperty);
		set => SetValue(RightBarItemProperty, value);
	}

	protected override void OnPropertyChanged([CallerMemberName] string? propertyName = default)
	{
		base.OnPropertyChanged(propertyName);

		// Every bindable property change on this control passes through here, so the name check
		// limits restyling to TitleSize changes.
		if (propertyName == TitleSizeProperty.PropertyName)
		{
			// Large picks MobileLargeSemibold and any other value picks MobileSmallSemibold.
			// WhiteText is kept in both lists, so only the font style changes.
			TitleLabel.StyleClass = TitleSize == NavigationBarTitleSize.Large
				? new List<string> { "MobileLargeSemibold", "WhiteText" }
				: new List<string> { "MobileSmallSemibold", "WhiteText" };
		}
	}
}
