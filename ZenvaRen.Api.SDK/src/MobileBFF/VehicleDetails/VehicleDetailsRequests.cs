/*
 * Builds the GraphQL query text for the vehicle tax and MOT lookup from two field selections that
 * share one registration variable.
 */
namespace ZenvaRen.Api.SDK.MobileBFF.VehicleDetails
{
    public class VehicleDetailsRequests
    {
        /// <summary>
        /// In this interpolated verbatim string, doubled braces become literal braces. Both
        /// fragments are spliced in, so one request fetches both root fields, and the text is
        /// rebuilt on every read.
        /// </summary>
        public static string VehicleTaxAndMotRequest => $@"
            query VehicleTaxAndMot($regNumber: String!) {{
                {VehicleTaxFragment}
                {VehicleMotFragment}
            }}
            ";

        public static string VehicleTaxFragment => @"
            vehicleTax(regNumber: $regNumber) {
                registrationNumber
                taxStatus
                taxDueDate
                motStatus
                make
                yearOfManufacture
                engineCapacity
                co2Emissions
                fuelType
                markedForExport
                colour
                typeApproval
                dateOfLastV5CIssued
                motExpiryDate
                wheelPlan
                monthOfFirstRegistration
            }
            ";
        
        /// <summary>
        /// Field names here line up with the properties of VehicleMotData, MotTest and
        /// RfrAndComment, so a field added here needs a matching property before it can be read.
        /// </summary>
        public static string VehicleMotFragment => @"
            vehicleMot(regNumber: $regNumber) {
                manufacturerBrandName
                registration
                make
                model
                firstUsedDate
                fuelType
                primaryColour
                motTests {
                    completedDate
                    testResult
                    expiryDate
                    odometerValue
                    odometerUnit
                    motTestNumber
                    rfrAndComments {
                        text
                        type
                    }
                }
            }
            ";
    }
}
