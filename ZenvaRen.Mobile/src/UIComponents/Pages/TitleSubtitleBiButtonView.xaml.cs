using Microsoft.Maui.Controls.Shapes;

namespace ZenvaRen.Mobile.UIComponents.Pages;

/// <summary>
/// A view that displays a title, a subtitle, and two buttons. Displays a promotion view if available.
/// </summary>
public partial class TitleSubtitleBiButtonView : ContentView
{
	/// <summary>
	/// The Title property.
	/// </summary>
	public static readonly BindableProperty TitleProperty =
		BindableProperty.Create(nameof(Title), typeof(string), typeof(TitleSubtitleBiButtonView), null);

	/// <summary>
	/// The Subtitle property.
	/// </summary>
	public static readonly BindableProperty SubtitleProperty =
		BindableProperty.Create(nameof(Subtitle), typeof(string), typeof(TitleSubtitleBiButtonView), null);

	/// <summary>
	/// The ButtonOrientationProperty property.
	/// </summary>
	public static readonly BindableProperty ButtonOrientationProperty =
		BindableProperty.Create(nameof(ButtonOrientation), typeof(StackOrientation), typeof(TitleSubtitleBiButtonView), StackOrientation.Horizontal);

	/// <summary>
	/// The PrimaryButtonProperty property.
	/// </summary>
	public static readonly BindableProperty PrimaryButtonProperty =
		BindableProperty.Create(nameof(PrimaryButton), typeof(Button), typeof(TitleSubtitleBiButtonView), null);

	/// <summary>
	/// The SecondaryButtonProperty property.
	/// </summary>
	public static readonly BindableProperty SecondaryButtonProperty =
		BindableProperty.Create(nameof(SecondaryButton), typeof(Button), typeof(TitleSubtitleBiButtonView), null);

	/// <summary>
	/// The InViewPromotionProperty property.
	/// </summary>
	public static readonly BindableProperty InViewPromotionProperty =
		BindableProperty.Create(nameof(InViewPromotion), typeof(StackLayout), typeof(TitleSubtitleBiButtonView), null);

	/// <summary>
	/// The ShowViewPromotionProperty property.
	/// </summary>
	public static readonly BindableProperty ShowViewPromotionProperty =
		BindableProperty.Create(nameof(ShowViewPromotion), typeof(bool), typeof(TitleSubtitleBiButtonView), false);

	/// <summary>
	/// Creates a TitleSubtitleBiButtonView View.
	/// </summary>
	public TitleSubtitleBiButtonView()
	{
		InitializeComponent();
	}

	/// <summary>
	/// The title property.
	/// </summary>
	public string Title
	{
		get => (string)GetValue(TitleProperty);
		set => SetValue(TitleProperty, value);
	}

	/// <summary>
	/// The subtitle property.
	/// </summary>
	public string Subtitle
	{
		get => (string)GetValue(SubtitleProperty);
		set => SetValue(SubtitleProperty, value);
	}

	/// <summary>
	/// The ButtonOrientation property.
	/// </summary>
	public StackOrientation ButtonOrientation
	{
		get => (StackOrientation)GetValue(ButtonOrientationProperty);
		set => SetValue(ButtonOrientationProperty, value);
	}

	/// <summary>
	/// The PrimaryButton property.
	/// </summary>
	public Button PrimaryButton
	{
		get => (Button)GetValue(PrimaryButtonProperty);
		set => SetValue(PrimaryButtonProperty, value);
	}

	/// <summary>
	/// The SecondaryButton property.
	/// </summary>
	public Button SecondaryButton
	{
		get => (Button)GetValue(SecondaryButtonProperty);
		set => SetValue(SecondaryButtonProperty, value);
	}

	/// <summary>
	/// The InViewPromotion property.
	/// </summary>
	public StackLayout InViewPromotion
	{
		get => (StackLayout)GetValue(InViewPromotionProperty);
		set => SetValue(InViewPromotionProperty, value);
	}

	/// <summary>
	/// The ShowViewPromotion property.
	/// </summary>
	public bool ShowViewPromotion
	{
		get => (bool)GetValue(ShowViewPromotionProperty);
		set => SetValue(ShowViewPromotionProperty, value);
	}

	/// <summary>
	/// Propert changed invoker.
	/// </summary>
	/// <param name="propertyName"></param>
	protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
		// Base runs first so bindable property state and any bindings are updated before the
		// containers are refilled.
		base.OnPropertyChanged(propertyName);

		// Orientation and both button properties share one path. Changing any of them re-places
		// both buttons, so a button set before the orientation changes is moved into the newly
		// visible layout.
		if (propertyName == ButtonOrientationProperty.PropertyName)
		{
			SetupButtons(ButtonOrientation);
		}
		if (propertyName == PrimaryButtonProperty.PropertyName)
		{
			SetupButtons(ButtonOrientation);
		}
		if (propertyName == SecondaryButtonProperty.PropertyName)
		{
			SetupButtons(ButtonOrientation);
		}
		if (propertyName == InViewPromotionProperty.PropertyName)
		{
			// The promotion is only placed here. Whether it is shown depends on ShowViewPromotion,
			// so setting InViewPromotion alone keeps it hidden.
			inViewPromotion.Content = InViewPromotion;
		}
	}

	/// <summary>
	/// Only the containers for the current orientation are filled. The other pair keeps whatever
	/// buttons it last held, but its layout is hidden by the orientation trigger, so a view cannot
	/// show in both layouts at once.
	/// </summary>
	private void SetupButtons(StackOrientation stackOrientation)
	{
		if (stackOrientation == StackOrientation.Horizontal)
		{
			// The horizontal containers live in a wrapping FlexLayout. Its XAML trigger hides the
			// whole area when both button texts are null or empty, even if the button objects are
			// set.
			primaryButtonContainer.Content = PrimaryButton;
			secondaryButtonContainer.Content = SecondaryButton;
		}
		else
		{
			// The vertical containers live in a StackLayout shown only when ButtonOrientation is
			// Vertical and at least one button has text.
			verticalPrimaryButtonContainer.Content = PrimaryButton;
			verticalSecondaryButtonContainer.Content = SecondaryButton;
		}
	}
}
