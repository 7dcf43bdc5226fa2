/*
 * Adds vehicle make, model, registration and mileage, in raw and display forms, to quote
 * activities.
 */
namespace ZenvaRen.Api.SDK.MobileBFF.Quotes
{
    public interface IVehicleQuoteActivity : IQuoteActivity
    {
        string Make { get; set; }

        string Model { get; set; }

        string VehicleReg { get; set; }

        int AnnualMileage { get; set; }

        string AnnualMileageDisplay { get; set; }

        string AnnualMileageDisplayWithMiles { get; set; }
    }
}
