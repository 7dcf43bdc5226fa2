/*
 * Supplies a fixed running-costs base address; each read creates a new Uri.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public class DevRunningCostsEndpointProvider : IRunningCostsEndpointProvider
    {
        public Uri BaseUrl
            => new Uri("https://cartools-dev.example/");
    }
}
