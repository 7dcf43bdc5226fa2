/*
 * Fixed base address for the finance quote client, rebuilt on every access.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public class LiveCarFinanceEndpointProvider : ICarFinanceEndpointProvider
    {
        public Uri BaseUrl
            => new Uri("https://translationlayer-prod.example/");
    }
}
