using ZenvaRen.Core.Monitorable;

namespace ZenvaRen.Core.Factories;

/// <summary>
/// Starts one operation per key and hands it to every caller asking for that key while it runs;
/// once it has finished, with a result or an error, the next caller starts a new one.
/// </summary>
public class IndexedConcurrentMonitorableFactory<TPayload, TKey, T> : IMonitorableFactory<TPayload, TKey, T>
{
    private readonly Func<TPayload, IMonitorable<T>> create;
    private readonly Func<TPayload, TKey> keySelector;
    private readonly Dictionary<TKey, IMonitorable<T>> running = new();

    public IndexedConcurrentMonitorableFactory(Func<TPayload, IMonitorable<T>> create, Func<TPayload, TKey> keySelector)
    {
        this.create = create;
        this.keySelector = keySelector;
    }

    public IMonitorable<T> GetOrCreate(TPayload payload)
    {
        var key = keySelector(payload);
        IMonitorable<T> monitorable;
        lock (running)
        {
            if (running.TryGetValue(key, out monitorable))
            {
                return monitorable;
            }
            monitorable = create(payload);
            running[key] = monitorable;
        }

        // Watching the result starts the operation; an operation that finishes at once is still
        // forgotten, because it was listed before this line.
        monitorable.Result.Subscribe(_ => { }, _ => Forget(key, monitorable), () => Forget(key, monitorable));
        return monitorable;
    }

    private void Forget(TKey key, IMonitorable<T> monitorable)
    {
        lock (running)
        {
            if (running.TryGetValue(key, out var current) && current == monitorable)
            {
                running.Remove(key);
            }
        }
    }
}

/// <summary>
/// Shares one running operation per payload (compared with Equals).
/// </summary>
public class ConcurrentMonitorableFactory<TPayload, T> : IndexedConcurrentMonitorableFactory<TPayload, TPayload, T>,
    IMonitorableFactory<TPayload, T>
{
    public ConcurrentMonitorableFactory(Func<TPayload, IMonitorable<T>> create)
        : base(create, payload => payload)
    {
    }
}
