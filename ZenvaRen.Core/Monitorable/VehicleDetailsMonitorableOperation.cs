/*
 * Builds a Vehicle from the mobile back end's tax and MOT reply for one registration, taking each
 * field from the tax record first and falling back to the MOT record, with MOT tests listed newest
 * first. A second operation waits for another vehicle operation's result and, when the repository
 * holds a vehicle with that registration, writes a clone over it. Both run their work once, when
 * Result is first watched.
 */
using System.Globalization;
using System.Reactive.Linq;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Api.SDK.MobileBFF.VehicleDetails;
using ZenvaRen.Api.SDK.VehicleDetails;
using ZenvaRen.Core.Errors;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Core.Monitorable;

/// <summary>
/// Looks a registration up in the tax and MOT records (no sign-in needed). An unknown
/// registration fails as VehicleRegistrationException&lt;string&gt;.
/// </summary>
public class VehicleDetailsMonitorableOperation : MonitorableOperation<Vehicle>
{
    private readonly string registration;
    private readonly IMobileBFFService mobileBFFService;

    public VehicleDetailsMonitorableOperation(string registration, IMobileBFFService mobileBFFService)
        : base("Looking up your vehicle")
    {
        this.registration = registration;
        this.mobileBFFService = mobileBFFService;
    }

    protected override async Task<Vehicle> Run()
    {
        // Unwrap throws a reply error as an exception, with registration errors as
        // VehicleRegistrationException, so the next line only sees error-free replies.
        var reply = await Replies.Unwrap(mobileBFFService.GetVehicleTaxAndMotInformation(registration), registration);
        // A null reply or a reply without a tax record also counts as an unknown registration.
        if (reply?.VehicleTax is not { } tax)
        {
            throw new VehicleRegistrationException<string>();
        }
        var mot = reply.VehicleMot;
        // Model comes only from the MOT record. A month of first registration of "2019-03" gives 1
        // March 2019; a missing or unparsable one falls back to the MOT first-used date.
        return new Vehicle
        {
            Registration = tax.RegistrationNumber ?? registration,
            Validity = Validity.Valid,
            Make = tax.Make ?? mot?.Make,
            Model = mot?.Model,
            Colour = tax.Colour ?? mot?.PrimaryColour,
            Fuel = tax.FuelType ?? mot?.FuelType,
            CO2Emissions = tax.Co2Emissions,
            CylinderCapacity = tax.EngineCapacity,
            ExportMarker = tax.MarkedForExport,
            TypeApproval = tax.TypeApproval,
            WheelPlan = tax.WheelPlan,
            RegistrationDate = DateTime.TryParseExact(tax.MonthOfFirstRegistration, "yyyy-MM", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out var firstRegistered) ? firstRegistered : mot?.FirstUsedDate,
            TaxDueDate = DateOrNull(tax.TaxDueDate),
            MotExpiryDate = DateOrNull(tax.MotExpiryDate),
            IsSorn = tax.TaxStatus == "SORN",
            MotData = mot?.MotTests?.OrderByDescending(test => test.CompletedDate).Select(ToMot).ToList() ?? []
        };
    }

    /// <summary>
    /// A date the record leaves out reads as DateTime.MinValue.
    /// </summary>
    private static DateTime? DateOrNull(DateTime date) => date == default ? null : date;

    private static Mot ToMot(MotTest test)
    {
        // Gathers the text of the test's items whose Type is one of the given types; a null item
        // list gives an empty array.
        string[] Texts(params string[] types) => test.RfrAndComments?.Where(item => types.Contains(item.Type)).Select(item => item.Text).ToArray() ?? [];
        // An MOT test number that is not a valid long becomes 0, and a missing expiry date becomes
        // DateTime.MinValue.
        return new Mot
        {
            TestDate = test.CompletedDate,
            TestPassed = test.TestResult == "PASSED",
            ExpiryDate = test.ExpiryDate ?? default,
            Odometer = test.OdometerValue,
            OdometerUnit = test.OdometerUnit,
            MotNumber = long.TryParse(test.MotTestNumber, out var number) ? number : 0,
            AdvisoryNoticeItems = Texts("ADVISORY", "MINOR"),
            ReasonsForFailure = Texts("FAIL", "MAJOR", "DANGEROUS", "PRS")
        };
    }
}

/// <summary>
/// Passes the inner vehicle on once it is written over the saved copy, if the user saved it; a
/// saved running costs result is kept when the new vehicle has none.
/// </summary>
public class PendingWriteVehicleMonitorableOperation : MonitorableOperation<Vehicle>
{
    private readonly IMonitorable<Vehicle> inner;

    public PendingWriteVehicleMonitorableOperation(string registration, IMonitorable<Vehicle> inner)
        : base(null)
    {
        this.inner = inner;
    }

    /// <summary>
    /// The base message is null, so progress and message are taken from the inner operation.
    /// </summary>
    public override IObservable<double> Progress => inner.Progress;

    public override IObservable<string> Message => inner.Message;

    protected override async Task<Vehicle> Run()
    {
        var vehicle = await inner.Result;
        var vehicles = Container.Container.Current.Resolve<IRepository<Vehicle>>();
        // Looked up by the fetched vehicle's registration, which is the tax record's number when
        // the record has one.
        if (vehicles.GetById(vehicle.Registration) is { } saved)
        {
            // The clone takes the saved running costs, so the vehicle handed to watchers keeps the
            // running costs it was fetched with.
            var updated = vehicle.Clone();
            updated.RunningCosts ??= saved.RunningCosts;
            await vehicles.Update(updated);
        }
        // Returns the inner vehicle, not the merged copy that was stored.
        return vehicle;
    }
}
