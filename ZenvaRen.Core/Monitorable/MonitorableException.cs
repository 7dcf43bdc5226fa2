using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Core.Models;

namespace ZenvaRen.Core.Monitorable;

/// <summary>
/// An operation failed for a reason other than the vehicle registration; carries the request.
/// </summary>
public class MonitorableException<TRequest> : Exception
{
    public MonitorableException(TRequest request, string message, Exception innerException = null)
        : base(message, innerException)
    {
        Request = request;
    }

    public TRequest Request { get; }
}

public static class MonitorableExceptionExtensions
{
    /// <summary>
    /// A quote for the failed request that says no price could be found.
    /// </summary>
    public static IndicativePriceQuote GenerateEmptyQuoteResult(this MonitorableException<IndicativePriceApiRequest> exception)
        => new() { Request = exception.Request, HasError = true };
}
