/*
 * Supplies the base address for running costs requests.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public interface IRunningCostsEndpointProvider
    {
        Uri BaseUrl { get; }
    }
}
