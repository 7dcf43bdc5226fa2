/*
 * Reads a single VehicleValue number from a vehicle value response.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.VehicleDetails
{
    public class VehicleValueApiResponse
    {
        [JsonProperty(PropertyName = "VehicleValue")]
        public double VehicleValue { get; set; }
    }
}
