/*
 * Maps the vanActivities2 field of a response to a page of van activities.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.MobileBFF.Quotes;

public class VanMultiQuoteResponse : IMultiQuoteResponse<VanActivity>
{
    [JsonProperty("vanActivities2")]
    public ActivityPageResult<VanActivity> PageResult { get; set; }    
}
