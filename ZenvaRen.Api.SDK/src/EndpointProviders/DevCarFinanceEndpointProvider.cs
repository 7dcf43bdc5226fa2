/*
 * Supplies a fixed base address for the car finance endpoint as a new Uri on each read.
 */
namespace ZenvaRen.Api.SDK.EndpointProviders;

public class DevCarFinanceEndpointProvider : ICarFinanceEndpointProvider
{
    public Uri BaseUrl => new("https://translation-layer.example/");
}
