using ZenvaRen.Core.ViewModels.Onboarding;

namespace ZenvaRen.Mobile.Views.Onboarding;

/// <summary>
///     Used to select a datatemplate for the onboarding items
/// </summary>
public class OnboardingDataTemplateSelector : DataTemplateSelector
{
    /// <summary>
    ///     Gets / sets the asset template
    /// </summary>
    public DataTemplate? AssetTemplate { get; set; }

    /// <summary>
    ///     Gets / sets the Notification template
    /// </summary>
    public DataTemplate? NotificationTemplate { get; set; }

    /// <summary>
    ///     Gets / sets the LetsGetStarted template
    /// </summary>
    public DataTemplate? LetsGetStartedTemplate { get; set; }

    /// <summary>
    ///     Called to select the datatemplate
    /// </summary>
    /// <param name="item">
    ///     The item which needs a template
    /// </param>
    /// <param name="container">
    ///     The binable object to template on
    /// </param>
    /// <returns>
    ///     The correct template
    /// </returns>
    protected override DataTemplate? OnSelectTemplate(object item, BindableObject container)
    {
        // Matching is by runtime type and the first match wins, so subclasses get their base
        // type's template.
        if (item is AssetOnboardingItemViewModel)
        {
            // Returns null when this property was never set.
            return AssetTemplate;
        }

        if (item is NotificationOnboardingItemViewModel)
        {
            return NotificationTemplate;
        }

        if (item is LetsGetStartedOnboardingItemViewModel)
        {
            return LetsGetStartedTemplate;
        }

        // Reached for a null item or any other item type; each new onboarding view model needs its
        // own branch.
        return null;
    }
}
