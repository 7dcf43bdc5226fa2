/*
 * Home quick-quote base address, sharing its host with PartnerQuickQuoteEndpointProvider.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public class PartnerHomeQuickQuoteEndpointProvider : IHomeQuickQuoteEndpointProvider
    {
        public Uri BaseUrl
            => new Uri("https://api3.partnertest.example/");
    }
}
