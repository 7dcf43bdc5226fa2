namespace ZenvaRen.Mobile.UIComponents.Brand;

/// <summary>
/// The products the app shows; each takes its category's brand colours, icon and labels.
/// </summary>
public enum ProductVariants
{
    Car,
    Van,
    Motorbike,
    Home,
    Pet,
    Travel,
    Life,
    Mortgage,
    Energy,
    Broadband,
    Mobile,
    BreakdownCover,
    TemporaryCarInsurance,
    MOT,
    VehicleTax,
    VehicleService,
    Generic
}

/// <summary>
/// The brand colour groups products fall into.
/// </summary>
public enum ProductCategoryVariants
{
    Motor,
    Home,
    Pet,
    Life,
    Travel,
    Business,
    Utilities,
    Finance,
    CarCare
}

/// <summary>
/// Whether a component sits on a light or a dark background.
/// </summary>
public enum BrightnessVariant
{
    Light,
    Dark
}
