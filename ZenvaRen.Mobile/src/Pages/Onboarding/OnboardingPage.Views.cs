/*
 * Builds each onboarding step view with IsActive and the step item as its view model bound, and
 * with swipes bound to the page's back and next commands; it also forwards analytics events.
 */
using ZenvaRen.Api.SDK.MobileBFF.MetaData;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.ViewModels.Onboarding;
using ZenvaRen.Mobile.Views;
using ZenvaRen.Mobile.Views.Onboarding;

namespace ZenvaRen.Mobile.Pages.Onboarding;

/// <summary>
/// The views OnboardingPage.2 builds its carousel and indicator from, and its analytics.
/// </summary>
public partial class OnboardingPage
{
    private object CreateAssetItemView()
    {
        var view = new AssetOnboardingView();
        view.SetBinding(BaseContentView.IsActiveProperty, nameof(OnboardingViewModel.IsActive));
        view.SetBinding(BaseContentView.ViewModelProperty, ".");
        // Right swipe maps to BackCommand and left to NextCommand. Both resolve against the page's
        // binding context, not the step item's.
        foreach (var (direction, command) in new[] { (SwipeDirection.Right, "BackCommand"), (SwipeDirection.Left, "NextCommand") })
        {
            var swipe = new SwipeGestureRecognizer { Direction = direction };
            swipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext." + command, source: this));
            view.GestureRecognizers.Add(swipe);
        }

        return view;
    }

    /// <summary>
    /// Each call builds a fresh template and realizes one view from it, so no view is shared
    /// between calls.
    /// </summary>
    private object CreateLetsGetStartedItemView() => CreateLetsGetStartedTemplate().CreateContent();

    private object CreateNotificationItemView() => CreateNotificationOnboardingTemplate().CreateContent();

    private object CreateIndicatorItemView() => new Button();

    /// <summary>
    /// The analytics service is resolved on every call. Each string value is cast to object. Keys
    /// cannot collide because they come from a dictionary.
    /// </summary>
    private void TrySubmitTrackingEvent(EventRequestModel trackingEvent)
        => Container.Current.Resolve<IAnalyticsService>().TrackEvent(trackingEvent.Name,
            trackingEvent.Properties.ToDictionary(property => property.Key, property => (object)property.Value));
}
