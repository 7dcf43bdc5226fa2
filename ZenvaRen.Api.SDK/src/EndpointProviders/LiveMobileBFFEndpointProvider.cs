/*
 * Fixed base address for IMobileBFFEndpointProvider consumers; it includes a path segment.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public class LiveMobileBFFEndpointProvider : IMobileBFFEndpointProvider
    {
        public Uri BaseUrl
            => new Uri("https://api.insurer.example/mobile");
    }
}
