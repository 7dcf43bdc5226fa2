/*
 * Supplies the mobile API base address as a new Uri on each read; the path has no trailing slash.
 */
namespace ZenvaRen.Api.SDK.EndpointProviders;

public class DevMobileBFFEndpointProvider : IMobileBFFEndpointProvider
{
    public Uri BaseUrl => new("https://api.partnertest.example/mobile");
}
