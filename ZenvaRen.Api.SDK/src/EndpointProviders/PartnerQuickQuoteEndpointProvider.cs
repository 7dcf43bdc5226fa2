/*
 * Quick-quote base address, on the same host that PartnerHomeQuickQuoteEndpointProvider returns.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public class PartnerQuickQuoteEndpointProvider : IQuickQuoteEndpointProvider
    {
        public Uri BaseUrl
            => new Uri("https://api3.partnertest.example/");
    }
}
