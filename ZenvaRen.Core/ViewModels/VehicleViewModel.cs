using ZenvaRen.Api.SDK.VehicleDetails;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.ViewModels.RunningCosts;

namespace ZenvaRen.Core.ViewModels;

/// <summary>
/// A looked-up vehicle: its record, its MOT tests and its running costs.
/// </summary>
public class VehicleViewModel : BaseViewModel
{
    private readonly Vehicle vehicle;

    public VehicleViewModel(Vehicle vehicle, IList<MotViewModel> motData, RunningCostsViewModel runningCosts)
    {
        this.vehicle = vehicle;
        MotData = motData;
        RunningCosts = runningCosts;
    }

    public string Registration => vehicle.Registration;

    public string Make => vehicle.Make;

    public string Model => vehicle.Model;

    public string Colour => vehicle.Colour;

    public string Fuel => vehicle.Fuel;

    public int? CO2Emissions => vehicle.CO2Emissions;

    /// <summary>
    /// Engine size in cc.
    /// </summary>
    public int? CylinderCapacity => vehicle.CylinderCapacity;

    public string ExportMarker => vehicle.ExportMarker ? Strings.Yes : Strings.No;

    public string VehicleTypeApproval => vehicle.TypeApproval;

    public string WheelPlan => vehicle.WheelPlan;

    public DateTime? RegistrationDate => vehicle.RegistrationDate;

    public DateTime? TaxDueDate => vehicle.TaxDueDate;

    public DateTime? MotExpiryDate => vehicle.MotExpiryDate;

    public bool IsSorn => vehicle.IsSorn;

    /// <summary>
    /// Newest first.
    /// </summary>
    public IList<MotViewModel> MotData { get; }

    /// <summary>
    /// Null while the running costs are not calculated; the page then offers to try again.
    /// </summary>
    public RunningCostsViewModel RunningCosts { get; }

    public Vehicle ConvertToModel() => vehicle;
}

public class VehicleViewModelFactory : IFactory<VehicleViewModel, Vehicle>
{
    private readonly IFactory<MotViewModel, Mot> motViewModelFactory;
    private readonly IFactory<RunningCostsViewModel, Models.RunningCostsCalculator.RunningCosts> runningCostsViewModelFactory;

    /// <summary>
    /// Without a running costs factory no vehicle gets running costs.
    /// </summary>
    public VehicleViewModelFactory(IFactory<MotViewModel, Mot> motViewModelFactory,
        IFactory<RunningCostsViewModel, Models.RunningCostsCalculator.RunningCosts> runningCostsViewModelFactory = null)
    {
        this.motViewModelFactory = motViewModelFactory;
        this.runningCostsViewModelFactory = runningCostsViewModelFactory;
    }

    public VehicleViewModel Create(Vehicle param)
        => new(param, param.MotData?.Select(motViewModelFactory.Create).ToList() ?? [],
            param.RunningCosts == null ? null : runningCostsViewModelFactory?.Create(param.RunningCosts));
}
