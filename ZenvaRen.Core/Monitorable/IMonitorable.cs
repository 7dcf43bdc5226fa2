namespace ZenvaRen.Core.Monitorable;

/// <summary>
/// A long-running operation that can be watched.
/// </summary>
public interface IMonitorable<T>
{
    /// <summary>
    /// How far the operation has got, from 0 towards 1.
    /// </summary>
    IObservable<double> Progress { get; }

    /// <summary>
    /// What the operation is doing, to show while it runs.
    /// </summary>
    IObservable<string> Message { get; }

    /// <summary>
    /// The outcome; a failure arrives as OnError.
    /// </summary>
    IObservable<T> Result { get; }
}
