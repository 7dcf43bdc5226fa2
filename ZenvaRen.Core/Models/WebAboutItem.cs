namespace ZenvaRen.Core.Models;

/// <summary>
/// A web page the app opens, with the notice shown before leaving the app.
/// </summary>
public class WebAboutItem
{
    public string Title { get; set; }

    public string Copyright { get; set; }

    public string Disclaimer { get; set; }

    public string Url { get; set; }

    public bool ExternalCallToAction { get; set; }
}
