using ZenvaRen.Core.Monitorable;

namespace ZenvaRen.Core.Factories;

public interface IMonitorableFactory<TPayload, T>
{
    /// <summary>
    /// The running operation for the payload, started if there is none.
    /// </summary>
    IMonitorable<T> GetOrCreate(TPayload payload);
}

/// <summary>
/// As IMonitorableFactory&lt;TPayload, T&gt;, but payloads with the same TKey share an operation.
/// </summary>
public interface IMonitorableFactory<TPayload, TKey, T>
{
    IMonitorable<T> GetOrCreate(TPayload payload);
}
