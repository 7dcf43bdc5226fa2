/*
 * Lets multi-quote responses expose one page of activities, typed by quote activity.
 */
namespace ZenvaRen.Api.SDK.MobileBFF.Quotes
{
    public interface IMultiQuoteResponse<TQuoteActivity> where TQuoteActivity : IQuoteActivity
    {
        ActivityPageResult<TQuoteActivity> PageResult { get; }
    }
}
