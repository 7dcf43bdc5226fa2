using System.Reactive.Linq;

namespace ZenvaRen.Core.Extensions;

public static class TaskExtensions
{
    /// <summary>
    /// The task's result, or a TimeoutException once the time is up; the task itself runs on.
    /// </summary>
    public static Task<T> TimeoutAfter<T>(this Task<T> task, TimeSpan timeout) => task.WaitAsync(timeout);

    public static Task TimeoutAfter(this Task task, TimeSpan timeout) => task.WaitAsync(timeout);

    /// <summary>
    /// The source's last value when it completes, or the default value when it had none, so a
    /// subscriber always gets exactly one signal.
    /// </summary>
    public static IObservable<T> TakeLastGuaranteeOneSignal<T>(this IObservable<T> source)
        => source.TakeLast(1).DefaultIfEmpty();
}
