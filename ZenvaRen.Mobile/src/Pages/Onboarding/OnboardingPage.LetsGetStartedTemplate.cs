/*
 * Builds the data template for the "let's get started" onboarding step: each created view binds
 * its active state and view model to its item, and right or left swipes run the page view model's
 * back or next command.
 */
using ZenvaRen.Core.ViewModels.Onboarding;
using ZenvaRen.Mobile.Services;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.Views;
using ZenvaRen.Mobile.Views.Onboarding;

using Microsoft.Maui;
using Microsoft.Maui.Controls;

using SkiaSharp.Extended.UI.Controls;
using SkiaSharp.Views.Maui;


namespace ZenvaRen.Mobile.Pages.Onboarding;

public partial class OnboardingPage : BaseContentPage
{
	private DataTemplate CreateLetsGetStartedTemplate()
	{
		return new DataTemplate(() =>
		{
			var view = new LetsGetStartedOnboardingView();
			view.SetBinding(BaseContentView.IsActiveProperty, new Binding(nameof(OnboardingViewModel.IsActive)));
			// The "." path binds the whole item, not one of its properties, as the view model.
			view.SetBinding(BaseContentView.ViewModelProperty, new Binding("."));

			var backSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
			// Setting the page as the source resolves the command against the page's binding
			// context rather than the item.
			backSwipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.BackCommand", source: this));
			view.GestureRecognizers.Add(backSwipe);

			var nextSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
			nextSwipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.NextCommand", source: this));
			view.GestureRecognizers.Add(nextSwipe);

			return view;
		});
	}
}
