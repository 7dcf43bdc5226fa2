/*
 * Form data posted to the Santa competition. Date goes through SantaDateTimeConverter, so it is
 * written as a plain yyyy-MM-dd date.
 */
using System;
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.SantaCompetition
{
    public class SantaCompetitionRequest
    {
        public string AppID { get; set; }

        public string Email { get; set; }

        [JsonConverter(typeof(SantaDateTimeConverter))]
        public DateTime Date { get; set; }
    }
}
