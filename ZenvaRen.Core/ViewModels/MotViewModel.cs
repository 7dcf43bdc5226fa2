using ZenvaRen.Api.SDK.VehicleDetails;
using ZenvaRen.Core.Factories;

namespace ZenvaRen.Core.ViewModels;

/// <summary>
/// One MOT test of a vehicle.
/// </summary>
public class MotViewModel
{
    public MotViewModel(Mot mot)
    {
        TestResult = mot.TestPassed;
        TestDate = mot.TestDate;
        Odometer = mot.Odometer;
        AdvisoriesDisplayString = mot.AdvisoryNoticeItems is { Length: > 0 } advisories
            ? string.Join(Environment.NewLine, advisories)
            : Strings.None;
        FailuresDisplayString = string.Join(Environment.NewLine, mot.ReasonsForFailure ?? []);
    }

    /// <summary>
    /// True when the vehicle passed.
    /// </summary>
    public bool TestResult { get; }

    public DateTime TestDate { get; }

    public int Odometer { get; }

    /// <summary>
    /// One advisory notice a line, or "None".
    /// </summary>
    public string AdvisoriesDisplayString { get; }

    /// <summary>
    /// One reason a line; empty when the vehicle passed.
    /// </summary>
    public string FailuresDisplayString { get; }
}

public class MotViewModelFactory : IFactory<MotViewModel, Mot>
{
    public MotViewModel Create(Mot param) => new(param);
}
