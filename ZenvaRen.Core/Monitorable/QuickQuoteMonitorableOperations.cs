using System.Reactive.Linq;
using ZenvaRen.Api.SDK.Common;
using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.Models.QuickQuote.HomeQuickQuote;

namespace ZenvaRen.Core.Monitorable;

/// <summary>
/// The quick quote back end answers a request with an instance id, then is polled with it until
/// the quotes are ready. The service comes from the container.
/// </summary>
internal static class QuickQuotePolling
{
    public static readonly TimeSpan Interval = TimeSpan.FromSeconds(1);

    /// <summary>
    /// About two minutes of polling.
    /// </summary>
    public const int MaxPolls = 120;

    public static IQuickQuoteService Service => Container.Container.Current.Resolve<IQuickQuoteService>();

    /// <summary>
    /// The instance id of the started request.
    /// </summary>
    public static async Task<string> Start<TRequest>(IObservable<ApiResponse<QuoteRequestResponse, ApiErrorResponse>> call, TRequest request)
    {
        var reply = await call;
        if (reply.Error != null)
        {
            throw Replies.Failure(request, reply.Error);
        }
        return reply.Response.InstanceId;
    }

    /// <summary>
    /// Polls until the status call gives a response; an empty reply means "still processing".
    /// </summary>
    public static async Task<TResponse> Poll<TRequest, TResponse>(Func<IObservable<ApiResponse<TResponse, ApiErrorResponse>>> status,
        TRequest request, Action<int> reportStep)
    {
        for (var poll = 1; poll <= MaxPolls; poll++)
        {
            await Task.Delay(Interval);
            reportStep(poll);
            var reply = await status();
            if (reply.Error != null)
            {
                throw Replies.Failure(request, reply.Error);
            }
            if (reply.Response != null)
            {
                return reply.Response;
            }
        }
        throw new MonitorableException<TRequest>(request, "The quotes took too long to arrive.");
    }

    /// <summary>
    /// With the test mode on, a lone quote is repeated so the three places are filled.
    /// </summary>
    public static T[] TopThree<T>(IEnumerable<T> quotes, Func<T, double> premium, bool fillTestModeForSingleQuote)
    {
        var topThree = (quotes ?? []).OrderBy(premium).Take(3).ToArray();
        return fillTestModeForSingleQuote && topThree.Length == 1 ? [topThree[0], topThree[0], topThree[0]] : topThree;
    }
}

/// <summary>
/// Requests a car quick quote and polls it to the best three quotes.
/// </summary>
public class QuoteRequestMonitorableOperation : MonitorableOperation<TopThreeCarQuickQuotes>
{
    private readonly QuickQuoteApiRequest request;
    private readonly bool fillTestModeForSingleQuote;

    public QuoteRequestMonitorableOperation(QuickQuoteApiRequest request, bool fillTestModeForSingleQuote)
        : base("Finding your best car quotes")
    {
        this.request = request;
        this.fillTestModeForSingleQuote = fillTestModeForSingleQuote;
    }

    protected override async Task<TopThreeCarQuickQuotes> Run()
    {
        var requestStartTime = DateTime.UtcNow;
        var service = QuickQuotePolling.Service;
        var instanceId = await QuickQuotePolling.Start(service.GetQuote(request), request);
        var response = await QuickQuotePolling.Poll(() => service.GetQuoteRequestStatus(instanceId), request, ReportStep);
        if (response.IsError())
        {
            throw new MonitorableException<QuickQuoteApiRequest>(request, response.ErrorMessage);
        }
        var quotes = QuickQuotePolling.TopThree(response.Results, quote => quote.AnnualPremium, fillTestModeForSingleQuote);
        return new TopThreeCarQuickQuotes
        {
            InstanceId = response.InstanceId ?? instanceId,
            ActivityId = response.ActivityId,
            Registration = request.Registration,
            VehicleMake = response.VehicleMake,
            VehicleModel = response.VehicleModel,
            RequestStartTime = requestStartTime,
            ResponseReceivedTime = DateTime.UtcNow,
            FirstIsolatedQuickQuote = response.CheapestAnnualResult ?? quotes.FirstOrDefault(),
            QuickQuotes = quotes
        };
    }
}

/// <summary>
/// Only sends a car quick quote request; the result is its instance id. The quotes then show in
/// the user's quote list.
/// </summary>
public class QuoteInitialRequestMonitorableOperation : MonitorableOperation<string>
{
    private readonly QuickQuoteApiRequest request;

    public QuoteInitialRequestMonitorableOperation(QuickQuoteApiRequest request)
        : base("Requesting your car quotes")
    {
        this.request = request;
    }

    protected override Task<string> Run() => QuickQuotePolling.Start(QuickQuotePolling.Service.GetQuote(request), request);
}

/// <summary>
/// Requests a home quick quote and polls it to the best three quotes.
/// </summary>
public class HomeQuoteRequestMonitorableOperation : MonitorableOperation<TopThreeHomeQuickQuotes>
{
    private readonly HomeQuickQuoteApiRequest request;
    private readonly bool fillTestModeForSingleQuote;

    public HomeQuoteRequestMonitorableOperation(HomeQuickQuoteApiRequest request, bool fillTestModeForSingleQuote)
        : base("Finding your best home quotes")
    {
        this.request = request;
        this.fillTestModeForSingleQuote = fillTestModeForSingleQuote;
    }

    protected override async Task<TopThreeHomeQuickQuotes> Run()
    {
        var requestStartTime = DateTime.UtcNow;
        var service = QuickQuotePolling.Service;
        var instanceId = await QuickQuotePolling.Start(service.GetHomeQuote(request), request);
        var response = await QuickQuotePolling.Poll(() => service.GetHomeQuoteRequestStatus(instanceId), request, ReportStep);
        if (response.IsError())
        {
            throw new MonitorableException<HomeQuickQuoteApiRequest>(request, response.ErrorMessage);
        }
        var quotes = QuickQuotePolling.TopThree(response.Results, quote => quote.AnnualPremium, fillTestModeForSingleQuote);
        return new TopThreeHomeQuickQuotes
        {
            InstanceId = response.InstanceId ?? instanceId,
            ActivityId = response.ActivityId,
            RequestStartTime = requestStartTime,
            ResponseReceivedTime = DateTime.UtcNow,
            FirstIsolatedQuickQuote = quotes.FirstOrDefault(),
            QuickQuotes = quotes
        };
    }
}

/// <summary>
/// Only sends a home quick quote request; the result is its instance id.
/// </summary>
public class HomeQuoteInitialRequestMonitorableOperation : MonitorableOperation<string>
{
    private readonly HomeQuickQuoteApiRequest request;

    public HomeQuoteInitialRequestMonitorableOperation(HomeQuickQuoteApiRequest request)
        : base("Requesting your home quotes")
    {
        this.request = request;
    }

    protected override Task<string> Run() => QuickQuotePolling.Start(QuickQuotePolling.Service.GetHomeQuote(request), request);
}
