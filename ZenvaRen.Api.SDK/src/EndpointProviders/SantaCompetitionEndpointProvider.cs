/*
 * Fixed base address for ISantaCompetitionEndpointProvider consumers, recreated on each access.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public class SantaCompetitionEndpointProvider : ISantaCompetitionEndpointProvider
    {
        public Uri BaseUrl
            => new Uri("https://competitions.insurer.example/");
    }
}
