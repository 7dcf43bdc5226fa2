namespace ZenvaRen.Core.Navigation;

/// <summary>
/// The host part of an in-app scheme link, matched by name ignoring case.
/// </summary>
public enum DeeplinkHost
{
    Unknown,
    Home,
    MyAccount,
    Quote,
    PaymentPlans,
    Tools,
    ToolVanAndCar,
    ToolHome,
    ToolTravel,
    ToolBike,
    ToolPet,
    QuickQuote
}
