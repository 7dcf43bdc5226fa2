/*
 * Wraps a single quote activity, constrained to quote activity types.
 */
namespace ZenvaRen.Api.SDK.MobileBFF.Quotes
{
    public interface ISingleQuoteResponse<T> where T: IQuoteActivity
    {
        T Activity { get; set; }
    }
}
