/*
 * Builds the running-costs view from the calculator's six costs: Fuel, Mot, Tax, Service,
 * DropInValue and Finance. An item factory turns each cost into a view model, seeded with the tick
 * state stored in IAppConfig. Each item keeps a monthly figure and multiplies it by the period,
 * and the parent pushes 12 or 1 into every item whenever the calculation type changes. Ticking an
 * item writes its state back to the config and makes the parent re-announce the total. That total
 * sums only the ticked items and leaves out fuel for an electric vehicle.
 */
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.RunningCostsCalculator;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Core.ViewModels.RunningCosts;

/// <summary>
/// One running cost, shown a month or a year at a time; ticked ones count towards the total.
/// </summary>
public class RunningCostViewModel : BaseViewModel
{
    private readonly double monthlyCost;
    /// <summary>
    /// Starts ticked; the parent replaces this with the remembered state before it attaches
    /// SelectionChanged.
    /// </summary>
    private bool isSelected = true;
    private int months = 1;

    public RunningCostViewModel(RunningCost runningCost)
    {
        // A null RunningCost gives a monthly figure of zero.
        monthlyCost = runningCost?.Cost ?? 0;
    }

    /// <summary>
    /// Scaled and rounded on every read: a monthly 41.67 with Months at 12 gives 500.04.
    /// </summary>
    public double Cost => Math.Round(monthlyCost * months, 2);

    public bool IsSelected
    {
        get => isSelected;
        set
        {
            // Only a real change fires SelectionChanged, so setting the same value again stores
            // nothing.
            if (SetProperty(ref isSelected, value))
            {
                SelectionChanged?.Invoke();
            }
        }
    }

    internal Action SelectionChanged { get; set; }

    /// <summary>
    /// 1 for a month, 12 for a year.
    /// </summary>
    internal int Months
    {
        // Write-only. It re-announces Cost alone, so the parent raises its own total once every
        // item is updated.
        set
        {
            months = value;
            OnPropertyChanged(nameof(Cost));
        }
    }
}

/// <summary>
/// The insurance cost, priced by an indicative quote.
/// </summary>
public class InsuranceRunningCostViewModel : RunningCostViewModel
{
    public InsuranceRunningCostViewModel(InsuranceRunningCost runningCost) : base(runningCost)
    {
    }
}

/// <summary>
/// A vehicle's running costs: each item and the total of the ticked ones, a month or a year at a
/// time. The choice of items and of period is remembered for every vehicle.
/// </summary>
public class RunningCostsViewModel : BaseViewModel
{
    private readonly IAppConfig appConfig;
    private bool isElectricVehicle;

    public RunningCostsViewModel(Models.RunningCostsCalculator.RunningCosts runningCosts, IAppConfig appConfig,
        IFactory<RunningCostViewModel, RunningCost> runningCostViewModelFactory)
    {
        this.appConfig = appConfig;
        // If no states are stored yet, a new RunningCostsIsSelectedStates supplies the starting
        // ticks.
        var states = appConfig.RunningCostsCheckBoxStates ?? new RunningCostsIsSelectedStates();
        Fuel = Item(runningCosts.Fuel, states.Fuel, (s, v) => s.Fuel = v);
        Mot = Item(runningCosts.Mot, states.Mot, (s, v) => s.Mot = v);
        Tax = Item(runningCosts.Tax, states.Tax, (s, v) => s.Tax = v);
        Service = Item(runningCosts.Service, states.Service, (s, v) => s.Service = v);
        DropInValue = Item(runningCosts.DropInValue, states.DropInValue, (s, v) => s.DropInValue = v);
        Finance = Item(runningCosts.Finance, states.Finance, (s, v) => s.Finance = v);
        // Runs after all six items exist because it loops over them, and it applies the stored
        // period before anything reads Cost.
        UpdatePeriod();

        RunningCostViewModel Item(RunningCost runningCost, bool selected, Action<RunningCostsIsSelectedStates, bool> remember)
        {
            var item = runningCostViewModelFactory.Create(runningCost);
            // The tick is seeded before SelectionChanged is attached, so start-up writes nothing
            // back to the config.
            item.IsSelected = selected;
            item.SelectionChanged = () =>
            {
                // Re-reads the stored states on each tick instead of reusing those read in the
                // constructor, then assigns them again so the config holds the change.
                var remembered = appConfig.RunningCostsCheckBoxStates ?? new RunningCostsIsSelectedStates();
                remember(remembered, item.IsSelected);
                appConfig.RunningCostsCheckBoxStates = remembered;
                OnPropertyChanged(nameof(TotalRunningCosts));
            };
            return item;
        }
    }

    /// <summary>
    /// Annual shows a year's costs; the others a month's, and read as Monthly until one is picked.
    /// </summary>
    public RunningCostsCalculationType RunningCostsCalculationType
    {
        get => appConfig.RunningCostsCalculationType is RunningCostsCalculationType.Initial
            ? RunningCostsCalculationType.Monthly : appConfig.RunningCostsCalculationType;
        set
        {
            // Compares with the raw stored value, not the getter, so choosing Monthly while
            // Initial is stored still saves Monthly and re-runs UpdatePeriod.
            if (appConfig.RunningCostsCalculationType != value)
            {
                appConfig.RunningCostsCalculationType = value;
                UpdatePeriod();
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// An electric vehicle's fuel is left out of the total.
    /// </summary>
    public bool IsElectricVehicle
    {
        get => isElectricVehicle;
        set
        {
            if (SetProperty(ref isElectricVehicle, value))
            {
                OnPropertyChanged(nameof(TotalRunningCosts));
            }
        }
    }

    /// <summary>
    /// Sums the ticked items at the current period: ticked Tax 15.5 and Mot 4.5 at 12 months give
    /// 186 + 54 = 240. Fuel is skipped whenever IsElectricVehicle is true, ticked or not.
    /// </summary>
    public double TotalRunningCosts => Math.Round(new[] { Fuel, Mot, Tax, Service, DropInValue, Finance }
        .Where(item => item.IsSelected && !(item == Fuel && IsElectricVehicle))
        .Sum(item => item.Cost), 2);

    public RunningCostViewModel Fuel { get; }

    public RunningCostViewModel Mot { get; }

    public RunningCostViewModel Tax { get; }

    public RunningCostViewModel Service { get; }

    public RunningCostViewModel DropInValue { get; }

    public RunningCostViewModel Finance { get; }

    private void UpdatePeriod()
    {
        // Only Annual gives 12; Initial, Monthly and MonthlyMileage all give 1.
        var months = RunningCostsCalculationType == RunningCostsCalculationType.Annual ? 12 : 1;
        foreach (var item in new[] { Fuel, Mot, Tax, Service, DropInValue, Finance })
        {
            item.Months = months;
        }
        OnPropertyChanged(nameof(TotalRunningCosts));
    }
}

/// <summary>
/// Holds the config and the item factory, so callers pass only the RunningCosts to get the view
/// model.
/// </summary>
public class RunningCostsViewModelFactory : IFactory<RunningCostsViewModel, Models.RunningCostsCalculator.RunningCosts>
{
    private readonly IAppConfig appConfig;
    private readonly IFactory<RunningCostViewModel, RunningCost> runningCostViewModelFactory;

    public RunningCostsViewModelFactory(IAppConfig appConfig, IFactory<RunningCostViewModel, RunningCost> runningCostViewModelFactory)
    {
        this.appConfig = appConfig;
        this.runningCostViewModelFactory = runningCostViewModelFactory;
    }

    public RunningCostsViewModel Create(Models.RunningCostsCalculator.RunningCosts param)
        => new(param, appConfig, runningCostViewModelFactory);
}

public class RunningCostViewModelFactory : IFactory<RunningCostViewModel, RunningCost>
{
    public RunningCostViewModel Create(RunningCost param) => new(param);
}

public class InsuranceRunningCostViewModelFactory : IFactory<InsuranceRunningCostViewModel, InsuranceRunningCost>
{
    public InsuranceRunningCostViewModel Create(InsuranceRunningCost param) => new(param);
}
