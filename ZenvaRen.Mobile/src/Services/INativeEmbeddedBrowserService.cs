namespace ZenvaRen.Mobile.Services;

/// <summary>
/// Shows a web page in the browser embedded over the app.
/// </summary>
public interface INativeEmbeddedBrowserService
{
    /// <summary>
    /// noHistory drops the page from the back stack once the user leaves it.
    /// </summary>
    void OpenUrl(string url, bool noHistory = false, Action cancelAction = null);
}
