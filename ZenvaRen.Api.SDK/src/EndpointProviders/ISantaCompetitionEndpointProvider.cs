/*
 * Supplies the base address for competition form requests.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public interface ISantaCompetitionEndpointProvider
    {
        Uri BaseUrl { get; }
    }
}
