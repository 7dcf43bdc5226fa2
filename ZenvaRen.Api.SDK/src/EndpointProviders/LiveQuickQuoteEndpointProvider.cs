/*
 * Fixed base address returned to quick-quote clients, built anew on each read.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public class LiveQuickQuoteEndpointProvider : IQuickQuoteEndpointProvider
    {
        public Uri BaseUrl
            => new Uri("https://api.insurer.example/");
    }
}
