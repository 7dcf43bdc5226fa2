/*
 * Supplies a fixed base address for the auth endpoint, building a new Uri on every read.
 */
namespace ZenvaRen.Api.SDK.EndpointProviders;

public class DevBrazeAuthEndpointProvider : IBrazeAuthEndpointProvider
{ 
    public Uri BaseUrl => new("https://authentication.partnertest.example/");
}
