using ZenvaRen.Core.Monitorable;

namespace ZenvaRen.Core.Factories;

public interface IMonitorableFactory<TPayload, T>
{
    /// <summary>
    /// The running operation for the payload, started if there is none.
    /// </summary>
    IMonitorable<T> GetOrCreate(TPayload payload);
}
