/*
 * Wraps Firebase Remote Config for typed feature-flag and setting lookups. InitializeAsync should
 * run first: it sets a 12-hour minimum fetch interval, registers the local default tables with the
 * SDK, then fetches and activates remote values with a five-second limit and ignores failures. The
 * getters only read activated values on the thread pool and fall back to the local tables if the
 * SDK throws. Reload repeats just the fetch step.
 */
using Android.Gms.Extensions;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.Services.FeatureProvider;

namespace ZenvaRen.Mobile.Platforms.Services
{
    public class FirebaseRemoteConfigurationService : Core.Services.FeatureProvider.IRemoteConfigurationService
    {
        //In Seconds
        private const long MinimumFetchIntervalSeconds = 43200; // 12 hours

        // In Seconds
        private const long FetchRemoteConfigTimeoutSeconds = 5;

        private Firebase.RemoteConfig.FirebaseRemoteConfig firebaseRemoteConfig;

        public FirebaseRemoteConfigurationService()
        {
            firebaseRemoteConfig = Firebase.RemoteConfig.FirebaseRemoteConfig.GetInstance(Firebase.FirebaseApp.Instance);
        }

        public async Task<bool> IsFeatureEnabled(string featureFlag)
        {
            return await FetchBooleanPropertyValue(featureFlag);
        }

        public async Task<bool> FetchBooleanPropertyValue(string propertyName)
        {
            // Runs the lookup on the thread pool. The getters read only values already activated
            // and never start a fetch.
            return await Task.Run(() =>
            {
                try
                {
                    return firebaseRemoteConfig.GetBoolean(propertyName);
                }
                catch (Exception)
                {
                    // If the SDK throws, the local defaults table is used. A key absent there
                    // yields false, and the sibling getters fall back the same way to 0, 0 or
                    // null.
                    return RemoteConfigurationDefaultValues.BooleanProperties.GetValueOrDefault(propertyName);
                }
            });
        }

        public async Task<double> FetchDoublePropertyValue(string propertyName)
        {
            return await Task.Run(() =>
            {
                try
                {
                    return firebaseRemoteConfig.GetDouble(propertyName);
                }
                catch (Exception)
                {
                    return RemoteConfigurationDefaultValues.DoubleProperties.GetValueOrDefault(propertyName);
                }
            });
        }

        public async Task<long> FetchLongPropertyValue(string propertyName)
        {
            return await Task.Run(() =>
            {
                try
                {
                    return firebaseRemoteConfig.GetLong(propertyName);
                }
                catch (Exception)
                {
                    return RemoteConfigurationDefaultValues.LongProperties.GetValueOrDefault(propertyName);
                }
            });
        }

        public async Task<string> FetchStringPropertyValue(string propertyName)
        {
            return await Task.Run(() =>
            {
                try
                {
                    return firebaseRemoteConfig.GetString(propertyName);
                }
                catch (Exception)
                {
                    return RemoteConfigurationDefaultValues.StringProperties.GetValueOrDefault(propertyName);
                }
            });
        }

        public async Task InitializeAsync()
        {
            await Task.Run(async () =>
            {
                // A fetch made within 43200 seconds (12 hours) of the last successful one is
                // served from the SDK's cache instead of the network.
                var configSettings = new Firebase.RemoteConfig.FirebaseRemoteConfigSettings.Builder()
                                                .SetMinimumFetchIntervalInSeconds(MinimumFetchIntervalSeconds) // force 12 hours for refreshing
                                                .Build();

                await firebaseRemoteConfig.SetConfigSettingsAsync(configSettings);
                // Registering the defaults before fetching means keys missing from the fetched
                // configuration still resolve to the local values.
                await firebaseRemoteConfig.SetDefaultsAsync(FetchDefaultPropertyValues());
                // The empty ContinueWith lets the awaited task complete whether the fetch
                // succeeds, fails or exceeds the five-second limit. A failed or slow fetch
                // therefore raises no exception from here, and the getters see the defaults or the
                // last activated values.
                await firebaseRemoteConfig.FetchAndActivate()
                                          .AsAsync()
                                          .TimeoutAfter(TimeSpan.FromSeconds(FetchRemoteConfigTimeoutSeconds))
                                          .ContinueWith((_) => { });
            });
        }

        public async Task Reload()
        {
            // Repeats only the fetch-and-activate step, with the same timeout and swallowed
            // errors. It relies on the settings and defaults set by InitializeAsync, and the
            // 12-hour minimum interval still applies.
            await Task.Run(async () =>
            {
                await firebaseRemoteConfig.FetchAndActivate()
                                          .AsAsync()
                                          .TimeoutAfter(TimeSpan.FromSeconds(FetchRemoteConfigTimeoutSeconds))
                                          .ContinueWith((_) => { });
            });
        }

        /// <summary>
        /// Merges the four typed default tables into one map for SetDefaultsAsync. Dictionary.Add
        /// throws if a key appears in more than one table, so keys must be unique across types.
        /// </summary>
        private Dictionary<string, Java.Lang.Object> FetchDefaultPropertyValues()
        {
            var defaultValues = new Dictionary<string, Java.Lang.Object>();

            foreach (var booleanPropertyDefaultValue in RemoteConfigurationDefaultValues.BooleanProperties)
            {
                defaultValues.Add(booleanPropertyDefaultValue.Key, booleanPropertyDefaultValue.Value);
            }

            foreach (var doublePropertyDefaultValue in RemoteConfigurationDefaultValues.DoubleProperties)
            {
                defaultValues.Add(doublePropertyDefaultValue.Key, doublePropertyDefaultValue.Value);
            }

            foreach (var longPropertyDefaultValue in RemoteConfigurationDefaultValues.LongProperties)
            {
                defaultValues.Add(longPropertyDefaultValue.Key, longPropertyDefaultValue.Value);
            }

            foreach (var stringPropertyDefaultValue in RemoteConfigurationDefaultValues.StringProperties)
            {
                defaultValues.Add(stringPropertyDefaultValue.Key, stringPropertyDefaultValue.Value);
            }

            return defaultValues;
        }
    }
}
