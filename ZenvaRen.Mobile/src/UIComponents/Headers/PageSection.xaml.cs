/*
 * Shows a section header with a title and a subtitle, and restyles both labels when its variant
 * changes. The three bindable properties store the values, and the plain properties read and write
 * them through GetValue and SetValue. A Variant change reaches OnPropertyChanged, which replaces
 * each label's style classes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using CommunityToolkit.Maui.Converters;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZenvaRen.Mobile.UIComponents.Headers;

public partial class PageSection : ContentView
{
	public static readonly BindableProperty TitleProperty = BindableProperty.CreateAttached(
			"Title", typeof(string),
			typeof(PageSection),
			default(string), BindingMode.OneWay);

	public static readonly BindableProperty SubtitleProperty = BindableProperty.CreateAttached(
			"Subtitle", typeof(string),
			typeof(PageSection),
			default(string), BindingMode.OneWay);

	/// <summary>
	/// Primary is the default. Setting Variant to the value it already holds raises no change, so
	/// the style classes below are reassigned only when the variant actually differs.
	/// </summary>
	public static readonly BindableProperty VariantProperty = BindableProperty.CreateAttached(
				"Variant", typeof(PageSectionVariants),
				typeof(PageSection),
				PageSectionVariants.Primary, BindingMode.OneWay);

	public PageSection()
	{
		InitializeComponent();
	}

	public string Title
	{
		get { return (string)GetValue(TitleProperty); }
		set { SetValue(TitleProperty, value); }
	}

	public string Subtitle
	{
		get { return (string)GetValue(SubtitleProperty); }
		set { SetValue(SubtitleProperty, value); }
	}

	public PageSectionVariants Variant
	{
		get { return (PageSectionVariants)GetValue(VariantProperty); }
		set { SetValue(VariantProperty, value); }
	}

	protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		base.OnPropertyChanged(propertyName);

		// Title and Subtitle changes also pass through here but leave the styles untouched.
		if (propertyName == VariantProperty.PropertyName)
		{
			if (Variant == PageSectionVariants.Primary)
			{
				// Primary adds WhiteText to both labels. Every other variant drops it and keeps
				// only the font classes.
				TitleLabel.StyleClass = new List<string> { "MobileMediumSemibold", "WhiteText" };
				SubtitleLabel.StyleClass = new List<string> { "MobileDefaultRegular", "WhiteText" };
			}
			else
			{
				TitleLabel.StyleClass = new List<string> { "MobileMediumSemibold" };
				SubtitleLabel.StyleClass = new List<string> { "MobileDefaultRegular" };
			}
		}
	}
}
