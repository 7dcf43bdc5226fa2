namespace ZenvaRen.Core.Services.FeatureProvider;

/// <summary>
/// Values set remotely for the app, falling back to RemoteConfigurationDefaultValues.
/// </summary>
public interface IRemoteConfigurationService
{
    Task<bool> IsFeatureEnabled(string featureFlag);

    Task<bool> FetchBooleanPropertyValue(string propertyName);

    Task<double> FetchDoublePropertyValue(string propertyName);

    Task<long> FetchLongPropertyValue(string propertyName);

    Task<string> FetchStringPropertyValue(string propertyName);

    /// <summary>
    /// Applies the defaults and fetches the remote values.
    /// </summary>
    Task InitializeAsync();

    /// <summary>
    /// Fetches the remote values again.
    /// </summary>
    Task Reload();
}
