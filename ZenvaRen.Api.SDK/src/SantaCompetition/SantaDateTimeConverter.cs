/*
 * An IsoDateTimeConverter fixed to yyyy-MM-dd, so dates are read and written as year, month and
 * day only.
 */
using Newtonsoft.Json.Converters;

namespace ZenvaRen.Api.SDK.SantaCompetition
{
    public class SantaDateTimeConverter : IsoDateTimeConverter
    {
        public SantaDateTimeConverter()
        {
            DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
