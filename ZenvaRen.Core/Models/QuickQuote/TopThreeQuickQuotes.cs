namespace ZenvaRen.Core.Models.QuickQuote.CarQuickQuote
{
    /// <summary>
    /// The best car quick quotes of one request; stored keyed by InstanceId.
    /// </summary>
    public class TopThreeCarQuickQuotes
    {
        public string InstanceId { get; set; }
    }
}

namespace ZenvaRen.Core.Models.QuickQuote.HomeQuickQuote
{
    /// <summary>
    /// The best home quick quotes of one request; stored keyed by InstanceId.
    /// </summary>
    public class TopThreeHomeQuickQuotes
    {
        public string InstanceId { get; set; }
    }
}
