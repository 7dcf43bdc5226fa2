using ZenvaRen.Api.SDK.CarFinance;

namespace ZenvaRen.Core.Models;

/// <summary>
/// A car finance quote for a vehicle; also arrives as JSON in a notification.
/// </summary>
public class CarFinanceQuote
{
    public string Registration { get; set; }

    public CarFinanceApiResponse Result { get; set; }
}
