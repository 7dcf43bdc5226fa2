/*
 * Running-costs base address for this provider; it constructs a new Uri each time.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public class LiveRunningCostsEndpointProvider : IRunningCostsEndpointProvider
    {
        public Uri BaseUrl
            => new Uri("https://cartools.example/");
    }
}
