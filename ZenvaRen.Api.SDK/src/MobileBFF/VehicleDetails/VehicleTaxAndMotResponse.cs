/*
 * Holds the deserialized result of the vehicle tax and MOT query, with one nullable object per
 * root field so either may be absent.
 */
namespace ZenvaRen.Api.SDK.MobileBFF.VehicleDetails
{
    public class VehicleTaxAndMotResponse
    {
        public VehicleTaxData? VehicleTax { get; set; }
        
        public VehicleMotData? VehicleMot { get; set; }
    }

    public class VehicleMotData
    {
        public string? ManufacturerBrandName { get; set; }

        public string? Registration { get; set; }

        public string? Make { get; set; }

        public string? Model { get; set; }

        /// <summary>
        /// Non-nullable, unlike MotTest.ExpiryDate, so this type has no way to record a missing
        /// first-used date.
        /// </summary>
        public DateTime FirstUsedDate { get; set; }

        public string? FuelType { get; set; }
        
        public string? PrimaryColour { get; set; }

        public List<MotTest>? MotTests { get; set; }
    }

    public class MotTest
    {
        public DateTime CompletedDate { get; set; }

        public string? TestResult { get; set; }

        public DateTime? ExpiryDate { get; set; }

        /// <summary>
        /// Holds the odometer reading as an int, with its unit kept separately in OdometerUnit.
        /// </summary>
        public int OdometerValue { get; set; }

        public string? OdometerUnit { get; set; }

        public string? MotTestNumber { get; set; }

        public List<RfrAndComment>? RfrAndComments { get; set; }
    }
    
    public class RfrAndComment
    {
        public string? Text { get; set; }

        public string? Type { get; set; }
    }
}
