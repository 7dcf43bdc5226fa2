/*
 * Holds one brand's price on a quote; Premium is the number, while FormattedPremium is the display
 * text.
 */
namespace ZenvaRen.Api.SDK.MobileBFF.Quotes;

public class Prices
{
    public string BrandId { get; set; }
    
    public string BrandLogoIdentifier { get; set; }
    
    public string BrandLogoUrl { get; set; }    
    
    public string BrandName { get; set; }

    public string FormattedPremium { get; set; }
    
    public double Premium { get; set; }    
}
