namespace ZenvaRen.Mobile.Effects;

/// <summary>
/// The edges of a view that SafeAreaPaddingEffect pads by the device's safe area.
/// </summary>
public enum SafeAreaPadding
{
    None,
    All,
    Top,
    Bottom
}
