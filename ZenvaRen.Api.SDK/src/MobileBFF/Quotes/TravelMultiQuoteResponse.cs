using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.MobileBFF.Quotes;

public class TravelMultiQuoteResponse : IMultiQuoteResponse<TravelActivity>
{
    /// <summary>
    /// Must equal the travelActivities2 root field name returned by both travel cursor queries.
    /// </summary>
    [JsonProperty("travelActivities2")]
    public ActivityPageResult<TravelActivity> PageResult { get; set; }    
}
