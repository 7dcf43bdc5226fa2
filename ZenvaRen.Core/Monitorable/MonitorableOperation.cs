using System.Reactive.Linq;
using System.Reactive.Subjects;
using ZenvaRen.Api.SDK.Common;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Errors;

namespace ZenvaRen.Core.Monitorable;

/// <summary>
/// Runs its work once, when its result is first watched, and replays the outcome to every later
/// watcher. Progress stays below 1, which the polling page keeps for its success state.
/// </summary>
public abstract class MonitorableOperation<T> : IMonitorable<T>
{
    private readonly BehaviorSubject<double> progress = new(0);
    private readonly BehaviorSubject<string> message;
    private readonly IConnectableObservable<T> result;
    private int started;

    protected MonitorableOperation(string message)
    {
        this.message = new BehaviorSubject<string>(message);
        result = Observable.FromAsync(Run).Replay();
    }

    public virtual IObservable<double> Progress => progress.AsObservable();

    public virtual IObservable<string> Message => message.AsObservable();

    public IObservable<T> Result => Observable.Defer(() =>
    {
        Start();
        return result;
    });

    /// <summary>
    /// Starts the work unless it has started already.
    /// </summary>
    public void Start()
    {
        if (Interlocked.Exchange(ref started, 1) == 0)
        {
            result.Connect();
        }
    }

    protected abstract Task<T> Run();

    /// <summary>
    /// Step n of a wait of unknown length: 1/2, then 2/3, 3/4... of the way.
    /// </summary>
    protected void ReportStep(int step) => progress.OnNext(step / (step + 1.0));
}

/// <summary>
/// Turns the SDK's replies, which carry either a response or an error, into results or exceptions.
/// </summary>
internal static class Replies
{
    /// <summary>
    /// A registration the back end does not know fails as VehicleRegistrationException; any other
    /// error as MonitorableException.
    /// </summary>
    public static Exception Failure<TRequest>(TRequest request, ApiErrorResponse error)
        => error.IsRegistrationError()
            ? new VehicleRegistrationException<TRequest>()
            : new MonitorableException<TRequest>(request, error.Message ?? error.Error, error.Exception);

    public static Exception Failure<TRequest>(TRequest request, ApiMultiErrorResponse error)
        => error.IsRegistrationError()
            ? new VehicleRegistrationException<TRequest>()
            : new MonitorableException<TRequest>(request, error.ExceptionMessage ?? error.CombineErrors(), error.Exception);

    /// <summary>
    /// The reply's response, or its error as an exception.
    /// </summary>
    public static async Task<TResponse> Unwrap<TRequest, TResponse>(IObservable<ApiResponse<TResponse, ApiMultiErrorResponse>> call, TRequest request)
    {
        var reply = await call;
        return reply.Error == null ? reply.Response : throw Failure(request, reply.Error);
    }

    /// <summary>
    /// A signed-in call to the mobile back end; failures are tracked. A refused token means the
    /// sign-in is no longer valid, so it is cleared and the app asks the user to sign in again.
    /// </summary>
    public static async Task<TResponse> Bff<TRequest, TResponse>(Func<IObservable<ApiResponse<TResponse, ApiMultiErrorResponse>>> call,
        TRequest request, IAuthenticationService authenticationService, IAnalyticsService analyticsService)
    {
        try
        {
            var reply = await call();
            if (reply.Error.IsAuthenticationError())
            {
                await authenticationService.ClearAuthenticationResult();
            }
            return reply.Error == null ? reply.Response : throw Failure(request, reply.Error);
        }
        catch (Exception exception)
        {
            analyticsService.TrackException(exception);
            throw;
        }
    }
}
