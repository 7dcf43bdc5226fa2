/*
 * Supplies the base address for quick quote requests.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public interface IQuickQuoteEndpointProvider
    {
        Uri BaseUrl { get; }
    }
}
