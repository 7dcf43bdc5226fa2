/*
 * Three enums name the states and looks that views choose between: an urgency level, an icon image
 * and a kind of tool card.
 */
namespace ZenvaRen.Core.Models;

public enum Urgency
{
    Low,
    High,
    CarExpired,
    Loading
}

public enum IconImageVariant
{
    ArrowRight,
    Calendar,
    Check,
    ChevronRight,
    Circled,
    Clock,
    Cross,
    Exclamation,
    Info,
    Large,
    Lightbulb,
    Minus,
    Padlock,
    Plus,
    Reminders,
    Stopwatch,
    ThumbUp,
    White_750px_64,
    // Values the XAML sets as well.
    Arrow,
    Chevron,
    Default,
    Lock,
    Notifications,
    Thumb,
    Tick,
    Warning,
    White
}

public enum ToolVariants
{
    /// <summary>
    /// Unset comes first, so it is the default value of any ToolVariants field that is never
    /// assigned.
    /// </summary>
    Unset,
    Custom,
    VehicleCheck,
    FuelPrices,
    Finance,
    Help,
    Rewards,
    ChargingpointLocator,
    QuickQuotes,
    // Values the XAML sets as well.
    About,
    Business,
    CarTaxCheck,
    MotCheck,
    Reward
}
