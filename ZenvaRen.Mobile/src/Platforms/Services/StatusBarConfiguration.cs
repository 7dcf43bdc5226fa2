/*
 * On API 23 and later, sets the Android status bar to a MAUI color; on older versions it does
 * nothing. On the main thread it takes the current window, converts the 0–1 channels to 0–255, and
 * picks light or dark icons from the color's luminosity.
 */
using Android.OS;
using Android.Views;
using ZenvaRen.Mobile.Services;
using Window = Android.Views.Window;

namespace ZenvaRen.Mobile.Platforms.Services;

public class StatusBarConfiguration : IStatusBarConfiguration
{
    public void SetBackgroundAndTextColor(Microsoft.Maui.Graphics.Color backgroundColor)
    {
        if ((int)Build.VERSION.SdkInt >= 23)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Window window = GetCurrentWindow();

                // Convert.ToInt32 rounds half to even, so a channel of 0.5 gives 127.5 and becomes
                // 128.
                int red = Convert.ToInt32(backgroundColor.Red * 255);
                int green = Convert.ToInt32(backgroundColor.Green * 255);
                int blue = Convert.ToInt32(backgroundColor.Blue * 255);

                window.SetStatusBarColor(new global::Android.Graphics.Color(red, green, blue));

                // Above 0.5 luminosity, LightStatusBar gives dark icons; otherwise Visible (zero)
                // clears the flags, which gives light icons.
                if (backgroundColor.GetLuminosity() > 0.5)
                    window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                else
                    window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.Visible;
            });
        }
    }

    private Window GetCurrentWindow()
    {
        Window window = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.Window;
        // Clearing TranslucentStatus and adding DrawsSystemBarBackgrounds are what let
        // SetStatusBarColor take effect.
        window.ClearFlags(WindowManagerFlags.TranslucentStatus);
        window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
        return window;
    }
}
