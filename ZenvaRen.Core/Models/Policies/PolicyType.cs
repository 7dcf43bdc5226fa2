namespace ZenvaRen.Core.Models.Policies;

/// <summary>
/// Also parsed by name, ignoring case, from link paths.
/// </summary>
public enum PolicyType
{
    Unknown,
    Car,
    Van,
    Bike,
    Motorbike,
    Home,
    Pet,
    Travel,
    MoveAndInsure,
    HomeAndAuto,
    Caravan,
    Motorhome,
    Rentals,
    Health,
    Biz,
    TemporaryCarInsurance,
    Life,
    Mortgage,
    Broadband,
    Mobile,
    Energy,
    BreakdownCover,
    Breakdown,
    MotorTrade
}
