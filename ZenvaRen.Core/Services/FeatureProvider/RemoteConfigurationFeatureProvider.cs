/*
 * Exposes two boolean feature flags backed by the remote configuration service. Both flags start
 * from the boolean defaults table. InitializeAsync and ReloadAsync each pass the service's own
 * fetch to Refresh, which runs it and then pushes the fetched values into the flags.
 */
namespace ZenvaRen.Core.Services.FeatureProvider;

/// <summary>
/// Reads the features from the remote configuration. Until a fetch succeeds each keeps its
/// default.
/// </summary>
public class RemoteConfigurationFeatureProvider : IFeatureProvider
{
    private readonly IRemoteConfigurationService remoteConfigurationService;

    public RemoteConfigurationFeatureProvider(IRemoteConfigurationService remoteConfigurationService)
    {
        this.remoteConfigurationService = remoteConfigurationService;
    }

    /// <summary>
    /// Built from the defaults table before any fetch, so car finance starts true and the update
    /// flag starts false; a key missing from the table would give false.
    /// </summary>
    public FeatureFlag<bool> CarFinanceEnabled { get; } = Default(RemoteConfigurationDefaultValues.CarFinanceEnabled);

    public FeatureFlag<bool> UpdateAppEntireApp { get; } = Default(RemoteConfigurationDefaultValues.UpdateAppEntireApp);

    public async Task InitializeAsync()
    {
        await Refresh(remoteConfigurationService.InitializeAsync);
    }

    public async Task ReloadAsync()
    {
        await Refresh(remoteConfigurationService.Reload);
    }

    /// <summary>
    /// A failed fetch or read leaves the flags as they were.
    /// </summary>
    private async Task Refresh(Func<Task> fetch)
    {
        try
        {
            await fetch();
            // The flags are set one after the other, so if reading the first throws, the second
            // keeps its previous value. Setting an unchanged value reaches no subscriber, because
            // the flag's observable drops repeats.
            CarFinanceEnabled.Set(await remoteConfigurationService.IsFeatureEnabled(RemoteConfigurationDefaultValues.CarFinanceEnabled));
            UpdateAppEntireApp.Set(await remoteConfigurationService.IsFeatureEnabled(RemoteConfigurationDefaultValues.UpdateAppEntireApp));
        }
        catch (Exception)
        {
        }
    }

    private static FeatureFlag<bool> Default(string key)
        => new(RemoteConfigurationDefaultValues.BooleanProperties.GetValueOrDefault(key));
}
