/*
 * Describes a single vehicle's tax, MOT and registration details as a plain data object with
 * settable properties.
 */
using GraphQL;
using Newtonsoft.Json;


using Refit;
using GraphQL.Client;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Api.SDK;

namespace ZenvaRen.Api.SDK
{
	namespace MobileBFF.VehicleDetails
	{
		public class VehicleTaxData
		{
			public string RegistrationNumber { get; set; }

			public string TaxStatus { get; set; }

			/// <summary>
			/// The non-nullable dates in this type stay at `default(DateTime)` when their value is
			/// absent from the input.
			/// </summary>
			public System.DateTime TaxDueDate { get; set; }

			public string MotStatus { get; set; }

			public string Make { get; set; }

			public int YearOfManufacture { get; set; }

			public int EngineCapacity { get; set; }

			public int Co2Emissions { get; set; }

			public string FuelType { get; set; }

			public bool MarkedForExport { get; set; }

			public string Colour { get; set; }

			public string TypeApproval { get; set; }

			public System.DateTime DateOfLastV5CIssued { get; set; }

			public System.DateTime MotExpiryDate { get; set; }

			public string WheelPlan { get; set; }

			/// <summary>
			/// This property is a string, not a `DateTime`, so its text is kept exactly as
			/// received.
			/// </summary>
			public string MonthOfFirstRegistration { get; set; }
		}
	}
}
