using System.Reactive.Linq;
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Core.Models;

namespace ZenvaRen.Core.Monitorable;

/// <summary>
/// Prices insurance for a vehicle and driver. The request goes out on Start or when Result is
/// first watched, and its outcome is replayed to later watchers. An unknown registration fails as VehicleRegistrationException; any other
/// failure as MonitorableException&lt;IndicativePriceApiRequest&gt;. The service comes from the
/// container.
/// </summary>
public class IndicativePriceMonitorableOperation
{
    private readonly Operation operation;

    public IndicativePriceMonitorableOperation(IndicativePriceApiRequest request)
    {
        operation = new Operation(request);
    }

    public IMonitorable<IndicativePriceQuote> Result => operation;

    public void Start() => operation.Start();

    private class Operation(IndicativePriceApiRequest request) : MonitorableOperation<IndicativePriceQuote>("Getting your insurance price")
    {
        protected override async Task<IndicativePriceQuote> Run()
        {
            var reply = await QuickQuotePolling.Service.GetIndicativePrice(request);
            return reply.Error == null
                ? new IndicativePriceQuote { Request = request, Result = reply.Response }
                : throw Replies.Failure(request, reply.Error);
        }
    }
}
