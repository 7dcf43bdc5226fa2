using System.Reactive.Linq;
using ZenvaRen.Api.SDK.RunningCosts;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.RunningCostsCalculator;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Core.Monitorable;

/// <summary>
/// What running costs are calculated for. Payloads with the same values are equal, so they share
/// an operation.
/// </summary>
public record RunningCostsMonitorableOperationPayload
{
    /// <summary>
    /// The mileage a running costs calculation assumes until the user picks another.
    /// </summary>
    public const int DefaultAnnualMileage = 8000;

    public string VehicleRegistration { get; set; }

    public int AnnualMileage { get; set; } = DefaultAnnualMileage;
}

/// <summary>
/// Starts a running costs calculation, then polls it, waiting as long as the back end's
/// Retry-After asks each time. Failures carry the registration. The service comes from the
/// container.
/// </summary>
public class RunningCostsMonitorableOperation : MonitorableOperation<RunningCosts>
{
    /// <summary>
    /// With the usual Retry-After of a few seconds, a few minutes.
    /// </summary>
    public const int MaxPolls = 30;

    private readonly RunningCostsMonitorableOperationPayload payload;

    public RunningCostsMonitorableOperation(RunningCostsMonitorableOperationPayload payload)
        : base("Calculating your running costs")
    {
        this.payload = payload;
    }

    protected override async Task<RunningCosts> Run()
    {
        var service = Container.Container.Current.Resolve<IRunningCostsService>();
        var registration = payload.VehicleRegistration;
        var started = await Replies.Unwrap(service.GetRunningCosts(new RunningCostsApiRequest
        {
            Registration = registration,
            AnnualMileage = payload.AnnualMileage
        }), registration);
        for (var poll = 1; poll <= MaxPolls; poll++)
        {
            await Task.Delay(TimeSpan.FromSeconds(started.RetryAfter));
            ReportStep(poll);
            if (await Replies.Unwrap(service.GetRunningCostsRequestStatus(started.InstanceId), registration) is { } result)
            {
                var costs = result.RunningCostApiResultValue;
                return new RunningCosts
                {
                    AnnualMileage = payload.AnnualMileage,
                    Fuel = new RunningCost { Cost = costs.Fuel },
                    Mot = new RunningCost { Cost = costs.Mot },
                    Tax = new RunningCost { Cost = costs.Tax },
                    Service = new RunningCost { Cost = costs.Service },
                    DropInValue = new RunningCost { Cost = costs.DropInValue },
                    Finance = new RunningCost { Cost = costs.Finance },
                    EstimatedFinanceAmount = costs.EstimatedFinanceAmount
                };
            }
        }
        throw new MonitorableException<string>(registration, "The running costs took too long to calculate.");
    }
}

/// <summary>
/// The vehicle details, then, for a vehicle that has them, its running costs at the mileage last
/// picked. When the running costs fail the vehicle comes without them, and the page offers a retry.
/// </summary>
public class RunningCostsAndVehicleDetailsAggregateMonitorableOperation : MonitorableOperation<Vehicle>
{
    private readonly string registration;
    private readonly IMonitorable<Vehicle> vehicleDetails;

    public RunningCostsAndVehicleDetailsAggregateMonitorableOperation(string registration, IMonitorable<Vehicle> vehicleDetails)
        : base("Looking up your vehicle")
    {
        this.registration = registration;
        this.vehicleDetails = vehicleDetails;
    }

    protected override async Task<Vehicle> Run()
    {
        var vehicle = (await vehicleDetails.Result).Clone();
        if (vehicle.SupportsRunningCosts())
        {
            ReportStep(1);
            try
            {
                vehicle.RunningCosts = await new RunningCostsMonitorableOperation(
                    new RunningCostsMonitorableOperationPayload
                    {
                        VehicleRegistration = vehicle.Registration ?? registration,
                        AnnualMileage = Container.Container.Current.Resolve<IAppConfig>().RunningCostsMileagePickerSelectedOption
                    }).Result;
            }
            catch (Exception)
            {
                vehicle.RunningCosts = null;
            }
        }
        return vehicle;
    }
}

/// <summary>
/// The running costs recalculated for the payload's mileage.
/// </summary>
public class RunningCostsAnnualMileageUpdateMonitorableOperation : MonitorableOperation<RunningCostsAnnualMileageUpdateResult>
{
    private readonly IMonitorable<RunningCosts> runningCosts;

    public RunningCostsAnnualMileageUpdateMonitorableOperation(RunningCostsMonitorableOperationPayload payload,
        IMonitorable<RunningCosts> runningCosts)
        : base(null)
    {
        this.runningCosts = runningCosts;
    }

    public override IObservable<double> Progress => runningCosts.Progress;

    public override IObservable<string> Message => runningCosts.Message;

    protected override async Task<RunningCostsAnnualMileageUpdateResult> Run()
        => new() { RunningCosts = await runningCosts.Result };
}

/// <summary>
/// Passes the inner result on once the new running costs are written to the saved vehicle, if
/// the user saved it.
/// </summary>
public class PendingWriteRunningCostsAnnualMileageUpdateResultMonitorableOperation : MonitorableOperation<RunningCostsAnnualMileageUpdateResult>
{
    private readonly RunningCostsMonitorableOperationPayload payload;
    private readonly IMonitorable<RunningCostsAnnualMileageUpdateResult> inner;

    public PendingWriteRunningCostsAnnualMileageUpdateResultMonitorableOperation(RunningCostsMonitorableOperationPayload payload,
        IMonitorable<RunningCostsAnnualMileageUpdateResult> inner)
        : base(null)
    {
        this.payload = payload;
        this.inner = inner;
    }

    public override IObservable<double> Progress => inner.Progress;

    public override IObservable<string> Message => inner.Message;

    protected override async Task<RunningCostsAnnualMileageUpdateResult> Run()
    {
        var result = await inner.Result;
        var vehicles = Container.Container.Current.Resolve<IRepository<Vehicle>>();
        if (vehicles.GetById(payload.VehicleRegistration)?.Clone() is { } saved)
        {
            saved.RunningCosts = result.RunningCosts;
            await vehicles.Update(saved);
        }
        return result;
    }
}
