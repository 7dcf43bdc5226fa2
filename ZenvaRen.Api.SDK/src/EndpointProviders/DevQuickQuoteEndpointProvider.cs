/*
 * Supplies a fixed base address for the quick quote endpoint, building a new Uri on every read.
 */
namespace ZenvaRen.Api.SDK.EndpointProviders;

public class DevQuickQuoteEndpointProvider : IQuickQuoteEndpointProvider
{
    public Uri BaseUrl => new("https://tools-api.example/");
}
