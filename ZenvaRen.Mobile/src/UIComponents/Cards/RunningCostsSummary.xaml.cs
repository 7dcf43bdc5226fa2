/*
 * Card view that shows running costs and lets the user pick an annual mileage and switch between
 * monthly and annual figures. The mileage, total cost and calculation type are bindable
 * properties. The switch's Toggled handler and the OnPropertyChanged override keep the switch and
 * RunningCostsCalculationType in step in both directions. Each side writes to the other only when
 * the two disagree, so a change made on one side does not bounce back.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenvaRen.Core.ViewModels;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class RunningCostsSummary : ContentView
{
    /// <summary>
    /// Two-way, so a mileage picked in the card flows back to the bound source. The default of 8000
    /// matches one of the picker options.
    /// </summary>
    public static readonly BindableProperty AnnualMileageProperty =
        BindableProperty.CreateAttached(nameof(AnnualMileage), typeof(int), typeof(RunningCostsSummary), 8000, BindingMode.TwoWay);

    /// <summary>
    /// One-way: the card only displays the cost it is given and never writes it back.
    /// </summary>
    public static readonly BindableProperty TotalCostProperty =
        BindableProperty.CreateAttached(nameof(TotalCost), typeof(double), typeof(RunningCostsSummary), 0d, BindingMode.OneWay);

    public static readonly BindableProperty RunningCostsCalculationTypeProperty =
        BindableProperty.CreateAttached(nameof(RunningCostsCalculationType), typeof(RunningCostsCalculationType), typeof(RunningCostsSummary), null, BindingMode.TwoWay);

    public RunningCostsSummary()
    {
        InitializeComponent();
    }

    public int AnnualMileage
    {
        get => (int)GetValue(AnnualMileageProperty);
        set => SetValue(AnnualMileageProperty, value);
    }

    public double TotalCost
    {
        get => (double)GetValue(TotalCostProperty);
        set => SetValue(TotalCostProperty, value);
    }

    public RunningCostsCalculationType RunningCostsCalculationType
    {
        get => (RunningCostsCalculationType)GetValue(RunningCostsCalculationTypeProperty);
        set => SetValue(RunningCostsCalculationTypeProperty, value);
    }

    /// <summary>
    /// A new dictionary is built on every read. It maps 50 display labels to mileages from 1000 to
    /// 50000 in steps of 1000. The top label "50,000+" still maps to exactly 50000.
    /// </summary>
    public Dictionary<string, object> AnnualMileageOptions => new()
    {
        { "1,000", 1000 },
        { "2,000", 2000 },
        { "3,000", 3000 },
        { "4,000", 4000 },
        { "5,000", 5000 },
        { "6,000", 6000 },
        { "7,000", 7000 },
        { "8,000", 8000 },
        { "9,000", 9000 },
        { "10,000", 10000 },
        { "11,000", 11000 },
        { "12,000", 12000 },
        { "13,000", 13000 },
        { "14,000", 14000 },
        { "15,000", 15000 },
        { "16,000", 16000 },
        { "17,000", 17000 },
        { "18,000", 18000 },
        { "19,000", 19000 },
        { "20,000", 20000 },
        { "21,000", 21000 },
        { "22,000", 22000 },
        { "23,000", 23000 },
        { "24,000", 24000 },
        { "25,000", 25000 },
        { "26,000", 26000 },
        { "27,000", 27000 },
        { "28,000", 28000 },
        { "29,000", 29000 },
        { "30,000", 30000 },
        { "31,000", 31000 },
        { "32,000", 32000 },
        { "33,000", 33000 },
        { "34,000", 34000 },
        { "35,000", 35000 },
        { "36,000", 36000 },
        { "37,000", 37000 },
        { "38,000", 38000 },
        { "39,000", 39000 },
        { "40,000", 40000 },
        { "41,000", 41000 },
        { "42,000", 42000 },
        { "43,000", 43000 },
        { "44,000", 44000 },
        { "45,000", 45000 },
        { "46,000", 46000 },
        { "47,000", 47000 },
        { "48,000", 48000 },
        { "49,000", 49000 },
        { "50,000+", 50000 },
    };

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // When the type changes, move the switch only if it disagrees: on means Annual and off
        // means Monthly. If the change came from TintableSwitch_Toggled, the switch already
        // matches and nothing is set.
        if (propertyName == RunningCostsCalculationTypeProperty.PropertyName)
        {
            if (TintableSwitch.IsToggled && RunningCostsCalculationType == RunningCostsCalculationType.Monthly)
            {
                TintableSwitch.IsToggled = false;
                return;
            }

            if (!TintableSwitch.IsToggled && RunningCostsCalculationType == RunningCostsCalculationType.Annual)
            {
                TintableSwitch.IsToggled = true;
            }
        }
    }

    private void MileageChangerButtonTapped(object sender, EventArgs e)
    {
        // Unfocusing first means each tap issues Focus from an unfocused picker, not while it may
        // still hold focus.
        CustomPicker.Unfocus();
        CustomPicker.Focus();
    }

    private void TintableSwitch_Toggled(object sender, ToggledEventArgs e)
    {
        // Toggling the switch on selects Annual and off selects Monthly. This sets the bindable
        // property and so reaches the two-way binding.
        if (e.Value)
        {
            RunningCostsCalculationType = RunningCostsCalculationType.Annual;
            return;
        }

        RunningCostsCalculationType = RunningCostsCalculationType.Monthly;
    }
}
