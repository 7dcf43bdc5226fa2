using System.Reactive.Linq;

namespace ZenvaRen.Core.Timer;

/// <summary>
/// Timers for operations that wait before asking again.
/// </summary>
public interface IObservableTimerFactory
{
    /// <summary>
    /// Signals once after the delay, then completes.
    /// </summary>
    IObservable<long> Timer(TimeSpan delay);
}

public class ObservableTimerFactory : IObservableTimerFactory
{
    public IObservable<long> Timer(TimeSpan delay) => Observable.Timer(delay);
}
