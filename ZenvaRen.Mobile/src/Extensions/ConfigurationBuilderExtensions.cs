/*
 * Adds Azure App Configuration as a required source on a configuration builder, connecting with a
 * connection string from the core config and loading feature flags.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.AzureAppConfiguration;
using Microsoft.Extensions.Configuration.AzureAppConfiguration.FeatureManagement;
using ZenvaRen.Core.Config;

namespace ZenvaRen.Mobile.Extensions
{
    public static class ConfigurationBuilderExtensions
    {
        public static ConfigurationBuilder GetAzureAppConfigurationInstance(this ConfigurationBuilder configBuilder)
        {
            // Because the source is not optional, building the configuration throws if the store
            // cannot be loaded.
            configBuilder.AddAzureAppConfiguration(config =>
            {
                config.Connect(ApiKeys.AppConfigurationConnectionString)
                    .UseFeatureFlags(options =>
                    {
                        options.Label = string.Empty;
                    });
            },
            optional: false);

            // Returns the same builder so further sources can be chained.
            return configBuilder;
        }
    }
}
