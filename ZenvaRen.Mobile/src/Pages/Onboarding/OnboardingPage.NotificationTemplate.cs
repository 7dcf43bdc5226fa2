/*
 * Builds the notification onboarding step's template: each view binds to its item, and right or
 * left swipes run the page's back or next command.
 */
using ZenvaRen.Core.ViewModels.Onboarding;
using ZenvaRen.Mobile.Views;
using ZenvaRen.Mobile.Views.Onboarding;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages.Onboarding;

public partial class OnboardingPage : BaseContentPage
{
	private DataTemplate CreateNotificationOnboardingTemplate()
	{
		return new DataTemplate(() =>
		{
			var notificationView = new NotificationOnboardingView();
			notificationView.SetBinding(BaseContentView.IsActiveProperty, nameof(OnboardingViewModel.IsActive));
			// The "." path passes the whole bound item, not one of its properties, as the view
			// model.
			notificationView.SetBinding(BaseContentView.ViewModelProperty, ".");

			var backSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
			// The source is the page itself, so the command comes from the page's binding context
			// rather than the item's.
			backSwipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.BackCommand", source: this));
			notificationView.GestureRecognizers.Add(backSwipe);

			var nextSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
			nextSwipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.NextCommand", source: this));
			notificationView.GestureRecognizers.Add(nextSwipe);

			return notificationView;
		});
	}
}
