/*
 * Supplies the base address for car finance requests.
 */
using System;

namespace ZenvaRen.Api.SDK.EndpointProviders
{
    public interface ICarFinanceEndpointProvider
    {
        Uri BaseUrl { get; }
    }
}
