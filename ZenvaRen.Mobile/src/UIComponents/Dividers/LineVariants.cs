namespace ZenvaRen.Mobile.UIComponents.Dividers;

/// <summary>
/// Line colours: black, light grey or white.
/// </summary>
public enum LineVariants
{
    Dark,
    Light,
    White
}
