/*
 * Maps the petActivities2 field of a response to a page of pet activities.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.MobileBFF.Quotes;

public class PetMultiQuoteResponse : IMultiQuoteResponse<PetActivity>
{
    [JsonProperty("petActivities2")]
    public ActivityPageResult<PetActivity> PageResult { get; set; }    
}
