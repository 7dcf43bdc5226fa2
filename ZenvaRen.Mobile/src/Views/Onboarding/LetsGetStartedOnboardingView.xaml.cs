/*
 * Sizes a Lottie animation view to this view's current dimensions, with different proportions on
 * Android, and then enables its animation; the constructor starts this work and keeps the running
 * task.
 */
using ZenvaRen.Mobile.Converters;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Core.ViewModels.Onboarding;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Maui.Core.Extensions;
using System.Text.Json;
using SkiaSharp.Extended.UI.Controls;
using Microsoft.Maui.Devices;
using static ZenvaRen.Mobile.UIComponents.Buttons.PrimaryButton;

namespace ZenvaRen.Mobile.Views.Onboarding;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LetsGetStartedOnboardingView  : BaseContentView
{
  
    /// <summary>
    /// Callers can await this to know when sizing is done.
    /// </summary>
    public Task Initialization { get; private set; } = null!;
    public LetsGetStartedOnboardingView()
    {
        InitializeComponent();
        Initialization = InitializeLottieAsync();
    }

    public async Task InitializeLottieAsync()
    {
        // Yields first, so Width and Height are read after the constructor has returned.
        await Task.Delay(50);
        // On Android a Width of 400 gives height 228 and width 1200; other platforms use 75% of
        // Height and the full Width.
        var lottieViewHeight = DeviceInfo.Platform == DevicePlatform.Android ? this.Width * .57 : this.Height * .75;
        var lottieViewWidth = DeviceInfo.Platform == DevicePlatform.Android ? this.Width * 3 : this.Width;

        lottieView.HeightRequest = lottieViewHeight;
        lottieView.WidthRequest = lottieViewWidth;
        // Animation starts only once the size requests are set.
        lottieView.IsAnimationEnabled = true;
    }
}
