using ZenvaRen.Core.Container;
using ZenvaRen.Core.Errors;

namespace ZenvaRen.Mobile.Services;

/// <summary>
/// Reads the property store the app kept before it moved to MAUI.
/// </summary>
public interface IPropertiesDeserializer
{
    /// <summary>
    /// Null when there is no store.
    /// </summary>
    Task<IDictionary<string, object>> DeserializePropertiesAsync();
}

/// <summary>
/// The properties of the app before the move to MAUI, read once through IPropertiesDeserializer;
/// empty when there are none or they cannot be read.
/// </summary>
public class LegacyApplication
{
    private static readonly Lazy<LegacyApplication> current = new(() => new LegacyApplication(Load()));

    private LegacyApplication(IDictionary<string, object> properties)
    {
        Properties = properties;
    }

    public static LegacyApplication Current => current.Value;

    public IDictionary<string, object> Properties { get; }

    private static IDictionary<string, object> Load()
    {
        try
        {
            return Container.Current.Resolve<IPropertiesDeserializer>().DeserializePropertiesAsync().GetAwaiter().GetResult()
                ?? new Dictionary<string, object>();
        }
        catch (LegacyApplicationDeserializationException)
        {
            return new Dictionary<string, object>();
        }
    }
}
