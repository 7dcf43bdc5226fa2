/*
 * Supplies the home quick-quote client's base address as a freshly built Uri.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public class LiveHomeQuickQuoteEndpointProvider : IHomeQuickQuoteEndpointProvider
    {
        public Uri BaseUrl
            => new Uri("https://partnerapi.insurer.example/");
    }
}
