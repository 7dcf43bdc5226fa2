/*
 * Exposes four partner-site links as WebAboutItem values, each created once per service instance
 * through Item.
 */
using ZenvaRen.Core.Models;

namespace ZenvaRen.Core.Web;

/// <summary>
/// The partner web pages the app links to.
/// </summary>
public class WebAboutItemService
{
    private const string Disclaimer = "By continuing you leave the app for a partner's site. We are not responsible for its content; please read its privacy policy.";

    public WebAboutItem MyProductsEnergyPolicy { get; } = Item("Energy", "https://comparesite.example/energy");

    public WebAboutItem Petrol { get; } = Item("Petrol prices", "https://comparesite.example/petrol-prices");

    public WebAboutItem MyProductsBroadbandContract { get; } = Item("Broadband", "https://comparesite.example/broadband");

    public WebAboutItem EvChargingPoints { get; } = Item("EV charging points", "https://comparesite.example/ev-charging-points");

    private static WebAboutItem Item(string title, string url)
        => new() { Title = title, Url = url, Disclaimer = Disclaimer, Copyright = string.Empty };
}
