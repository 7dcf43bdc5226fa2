/*
 * Creates the view and loads its layout from the paired XAML markup.
 */
using ZenvaRen.Mobile.UIComponents.Cards;

namespace ZenvaRen.Mobile.Views.Onboarding;

public partial class NotificationOnboardingView : BaseContentView
{
    public NotificationOnboardingView()
    {
        InitializeComponent();
    }
}
