/*
 * Alternate quick-quote base address implementing IQuickQuoteEndpointProvider, with a new Uri per
 * read.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public class UatQuickQuoteEndpointProvider : IQuickQuoteEndpointProvider
    {
        public Uri BaseUrl
            => new Uri("https://tools-it-apim.example/");
    }
}
