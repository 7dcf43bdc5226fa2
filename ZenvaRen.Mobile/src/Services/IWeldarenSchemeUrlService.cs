namespace ZenvaRen.Mobile.Services;

/// <summary>
/// Opens the screen an in-app scheme link points to.
/// </summary>
public interface IWeldarenSchemeUrlService
{
    /// <summary>
    /// False when the link was not handled.
    /// </summary>
    bool Handle(System.Uri url);
}
