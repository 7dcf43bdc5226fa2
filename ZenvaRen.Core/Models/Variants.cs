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
    White_750px_64
}

public enum SystemIconVariant
{
    Primary_Small,
    White_Small,
    Primary_Large,
    White_Large,
    Primary_Box_Small,
    White_Box_Small,
    White_Box_Medium,
    Red_Box_Small,
    Primary_Box_Large,
    White_Box_Large,
    Primary_Box_Extra_Large
}

public enum BaseIconShapeVariants
{
    Round,
    Square
}

public enum BaseIconDirectionVariant
{
    Up,
    Down,
    Right
}

public enum ToolVariants
{
    Unset,
    Custom,
    VehicleCheck,
    FuelPrices,
    Finance,
    Help,
    Rewards,
    ChargingpointLocator,
    QuickQuotes
}

public enum ToolIconVariants
{
    Primary,
    Black,
    White,
    ProductColour
}
