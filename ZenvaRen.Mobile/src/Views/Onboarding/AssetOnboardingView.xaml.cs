/*
 * Partial view class whose constructor only builds its XAML-declared controls.
 */
using ZenvaRen.Mobile.Views;

namespace ZenvaRen.Mobile.Views.Onboarding;

public partial class AssetOnboardingView : BaseContentView
{
    public AssetOnboardingView()
    {
        InitializeComponent();
    }
}
