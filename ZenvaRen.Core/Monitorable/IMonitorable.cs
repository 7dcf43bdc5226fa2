namespace ZenvaRen.Core.Monitorable;

/// <summary>
/// A long-running operation that can be watched.
/// </summary>
public interface IMonitorable<T>
{
    /// <summary>
    /// The outcome; a failure arrives as OnError.
    /// </summary>
    IObservable<T> Result { get; }
}
