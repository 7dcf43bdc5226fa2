/*
 * Draws a shimmer placeholder: each time the background color changes, an inner view gets a faint
 * white band, is stretched four times wide, and has its anchor swept from 1 to 0 on a loop so the
 * band crosses the clipped host.
 */
using System.Runtime.CompilerServices;

namespace ZenvaRen.Mobile.UIComponents.Cards
{
    public class SkeletonView : ContentView
    {
        readonly ContentView innerContentView = new();
        public SkeletonView()
        {
        }
        protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if(propertyName == BackgroundColorProperty.PropertyName)
            {
                // Both outer stops are the base color at zero alpha, so only the 5% white stripe
                // around offset 0.5 is visible.
                innerContentView.Background = new LinearGradientBrush(
                            [
                                new GradientStop(Color.FromRgba(BackgroundColor.Red,BackgroundColor.Green,BackgroundColor.Blue,0), 0.4f),
                                new GradientStop(Color.FromRgba(255,255,255,0.05), 0.5f),
                                new GradientStop(Color.FromRgba(BackgroundColor.Red,BackgroundColor.Green,BackgroundColor.Blue,0), 0.6f)
                            ], new Point(0, 0), new Point(1, 0));
                innerContentView.AnchorX = 0;
                innerContentView.AnchorY = 0;
                // With the view 4W wide, anchor 1 puts the stripe's center at W − 2W = −W, and
                // anchor 0 puts it at 2W, so the sweep carries it fully across.
                innerContentView.ScaleX = 4;
                Content = innerContentView;
                IsClippedToBounds = true;
                // The animation steps every 16 ms over 1500 ms, and the repeat callback returning
                // true restarts it indefinitely.
                innerContentView.Animate("forward", a => SetAnchorX(a), 1, 0, 16, 1500, Easing.SinIn, null, () => true);
            }
        }
        void SetAnchorX(double input)
        {
            innerContentView.AnchorX = input;
        }
    }
}
