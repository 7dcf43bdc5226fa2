/*
 * Fixed base address for the token service client, with a new Uri built on each read.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public class LiveBrazeAuthEndpointProvider : IBrazeAuthEndpointProvider
    {
        public Uri BaseUrl
            => new Uri("https://authentication.insurer.example/");
    }
}
