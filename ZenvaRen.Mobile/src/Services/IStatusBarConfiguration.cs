namespace ZenvaRen.Mobile.Services;

public interface IStatusBarConfiguration
{
    /// <summary>
    /// Colours the status bar, with icons that stay readable on it.
    /// </summary>
    void SetBackgroundAndTextColor(Color backgroundColor);
}
