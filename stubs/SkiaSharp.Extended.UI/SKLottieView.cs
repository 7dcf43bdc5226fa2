// Stand-in for the SkiaSharp.Extended.UI.Maui package's SKLottieView (not served here): a plain
// view that keeps the properties the app sets; nothing is drawn (no Skottie renderer is served).
namespace SkiaSharp.Extended.UI.Controls;

public enum SKLottieRepeatMode
{
    Restart,
    Reverse,
}

/// <summary>
/// A Lottie animation view. Source names the animation file; the package converts it to an image
/// source, here it stays the file name.
/// </summary>
public class SKLottieView : View
{
    public static readonly BindableProperty SourceProperty =
        BindableProperty.Create(nameof(Source), typeof(string), typeof(SKLottieView));

    public static readonly BindableProperty IsAnimationEnabledProperty =
        BindableProperty.Create(nameof(IsAnimationEnabled), typeof(bool), typeof(SKLottieView), true);

    public static readonly BindableProperty RepeatCountProperty =
        BindableProperty.Create(nameof(RepeatCount), typeof(int), typeof(SKLottieView), 0);

    public static readonly BindableProperty RepeatModeProperty =
        BindableProperty.Create(nameof(RepeatMode), typeof(SKLottieRepeatMode), typeof(SKLottieView), SKLottieRepeatMode.Restart);

    public static readonly BindableProperty ProgressProperty =
        BindableProperty.Create(nameof(Progress), typeof(TimeSpan), typeof(SKLottieView), TimeSpan.Zero, BindingMode.TwoWay);

    public string Source
    {
        get => (string)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    public bool IsAnimationEnabled
    {
        get => (bool)GetValue(IsAnimationEnabledProperty);
        set => SetValue(IsAnimationEnabledProperty, value);
    }

    /// <summary>
    /// How many times the animation repeats after the first run; -1 repeats for ever.
    /// </summary>
    public int RepeatCount
    {
        get => (int)GetValue(RepeatCountProperty);
        set => SetValue(RepeatCountProperty, value);
    }

    public SKLottieRepeatMode RepeatMode
    {
        get => (SKLottieRepeatMode)GetValue(RepeatModeProperty);
        set => SetValue(RepeatModeProperty, value);
    }

    /// <summary>
    /// The current position in the animation.
    /// </summary>
    public TimeSpan Progress
    {
        get => (TimeSpan)GetValue(ProgressProperty);
        set => SetValue(ProgressProperty, value);
    }
}
