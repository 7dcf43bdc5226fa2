/*
 * Supplies the base address for home quick quote requests.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public interface IHomeQuickQuoteEndpointProvider
    {
        Uri BaseUrl { get; }
    }
}
