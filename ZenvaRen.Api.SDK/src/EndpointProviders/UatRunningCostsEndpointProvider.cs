/*
 * Alternate running-costs base address; each BaseUrl read constructs a fresh Uri.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public class UatRunningCostsEndpointProvider : IRunningCostsEndpointProvider
    {
        public Uri BaseUrl
            => new Uri("https://cartools-qa.example/");
    }
}
