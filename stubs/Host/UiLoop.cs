// Stand-in for the Android device's main (UI) thread: one thread draining a queue. It is MAUI's dispatcher
// for every thread, its dispatcher provider and the thread's SynchronizationContext, as the main looper is.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace ZenvaRen.Host;

/// <summary>
/// Runs queued actions one at a time on one background thread and serves as dispatcher, dispatcher
/// provider and that thread's synchronization context; unlike MAUI, which gives null on a thread
/// without a dispatcher, GetForCurrentThread gives this loop on every thread.
/// </summary>
public sealed class UiLoop : SynchronizationContext, IDispatcher, IDispatcherProvider, IDisposable
{
    readonly BlockingCollection<Action> queue = new();
    readonly Thread thread;

    public UiLoop()
    {
        thread = new Thread(() =>
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                // An exception is printed and the loop goes on to the next action, whereas an
                // uncaught exception on Android's main thread ends the app.
                try { action(); }
                catch (Exception e) { Console.WriteLine($"[device] uncaught on the UI thread: {e}"); }
            }
        }) { IsBackground = true, Name = "ui" };
        thread.Start();
    }

    public IDispatcher GetForCurrentThread() => this;

    public bool IsDispatchRequired => Thread.CurrentThread != thread;

    public bool Dispatch(Action action)
    {
        queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        _ = Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new LoopTimer(this);

    public override void Post(SendOrPostCallback d, object state) => Dispatch(() => d(state));

    public override SynchronizationContext CreateCopy() => this;

    /// <summary>Runs f on the UI thread and completes when the task it returns does.</summary>
    public Task<T> RunAsync<T>(Func<Task<T>> f)
    {
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Dispatch(async () =>
        {
            try { done.SetResult(await f()); }
            catch (Exception e) { done.SetException(e); }
        });
        return done.Task;
    }

    public Task<T> RunAsync<T>(Func<T> f) => RunAsync(() => Task.FromResult(f()));

    public Task RunAsync(Action action) => RunAsync(() => { action(); return true; });

    public void Dispose() => queue.CompleteAdding();

    sealed class LoopTimer(UiLoop loop) : IDispatcherTimer
    {
        Timer timer;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            timer = new Timer(_ => loop.Dispatch(() =>
            {
                if (!IsRunning) return;
                if (!IsRepeating) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}
