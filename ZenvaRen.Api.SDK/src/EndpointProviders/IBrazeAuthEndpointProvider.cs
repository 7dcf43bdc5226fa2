/*
 * Supplies the base address for Braze auth requests.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public interface IBrazeAuthEndpointProvider
    {
        Uri BaseUrl { get; }
    }
}
