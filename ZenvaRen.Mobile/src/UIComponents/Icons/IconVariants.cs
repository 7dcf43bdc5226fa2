namespace ZenvaRen.Mobile.UIComponents.Icons;

/// <summary>
/// SystemIcon looks: plain or boxed, black (Primary), white or red, at a given size.
/// </summary>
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

/// <summary>
/// ProductIcon looks: colours and size in units.
/// </summary>
public enum ProductIconVariants
{
    Primary_32,
    White_32,
    ProductColour_24,
    ProductColour_32,
    Outlined_32,
    Primary_48,
    White_48,
    ProductColour_48,
    ProductColourOnPrimary_48
}

/// <summary>
/// ToolIcon colours.
/// </summary>
public enum ToolIconVariants
{
    Black,
    Primary,
    ProductColour,
    White
}
