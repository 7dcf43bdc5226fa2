/*
 * Supplies the base address for mobile backend-for-frontend requests.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public interface IMobileBFFEndpointProvider
    {
        Uri BaseUrl { get; }
    }
}
