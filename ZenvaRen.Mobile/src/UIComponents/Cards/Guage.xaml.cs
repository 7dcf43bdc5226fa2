/*
 * Custom view that animates a needle named confidenceNeedle to a requested angle.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.Cards;
public partial class Guage : ContentView
{
    public Guage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Starts the Confidence Needle Animaition.
    /// </summary>
    public void StartConfidenceNeedleAnimation(int angle)
    {
        // Queues the rotation on the UI thread and returns at once, so callers never wait for the
        // animation.
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            // Rotates to an absolute angle in degrees over 1000 ms.
            await confidenceNeedle.RotateTo(angle, 1000, easing:Easing.CubicInOut);
        });
    }
}
