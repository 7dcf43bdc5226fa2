using ZenvaRen.Api.SDK.EndpointProviders;

namespace ZenvaRen.Core.Config;

/// <summary>
/// Points every SDK service at one base URL on this machine, read from the ZENVAREN_ENDPOINT_BASE
/// environment variable (e.g. http://127.0.0.1:5080): the BFF at base/mobile, the REST services at
/// base/. When the variable is unset the Live providers are used instead.
/// </summary>
public class LocalEndpointProvider : IMobileBFFEndpointProvider, IQuickQuoteEndpointProvider,
    IHomeQuickQuoteEndpointProvider, IRunningCostsEndpointProvider, ICarFinanceEndpointProvider,
    IBrazeAuthEndpointProvider, ISantaCompetitionEndpointProvider
{
    public const string EnvironmentVariable = "ZENVAREN_ENDPOINT_BASE";

    public LocalEndpointProvider(Uri baseUrl)
    {
        BaseUrl = baseUrl;
    }

    /// <summary>
    /// Null when the variable is unset or empty.
    /// </summary>
    public static LocalEndpointProvider FromEnvironment()
        => Environment.GetEnvironmentVariable(EnvironmentVariable) is { Length: > 0 } value
            ? new LocalEndpointProvider(new Uri(value.TrimEnd('/') + "/"))
            : null;

    /// <summary>
    /// Always ends in a slash.
    /// </summary>
    public Uri BaseUrl { get; }

    Uri IMobileBFFEndpointProvider.BaseUrl => new Uri(BaseUrl, "mobile");
}
