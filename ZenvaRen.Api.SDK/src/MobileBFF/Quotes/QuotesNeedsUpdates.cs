/*
 * Six per-product flags; the QuoteRequests builders add a product's query section only when its
 * flag is false.
 */
namespace ZenvaRen.Api.SDK.MobileBFF.Quotes;

public class QuotesNeedsUpdates
{
    public bool Motor { get; set; }

    public bool Home { get; set; }

    public bool Van { get; set; }
    
    public bool Motorbike { get; set; }

    public bool Pet { get; set; }

    public bool Travel { get; set; }
}
