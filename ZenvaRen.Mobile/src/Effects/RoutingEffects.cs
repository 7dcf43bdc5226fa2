namespace ZenvaRen.Mobile.Effects;

/// <summary>
/// Aligns a button's text; the Android effect MauiProgram pairs with it does the work.
/// </summary>
public class ButtonTextAlignmentEffect : RoutingEffect
{
}

/// <summary>
/// Tints an image's icon; the Android effect MauiProgram pairs with it does the work.
/// </summary>
public class IconTintColorEffect : RoutingEffect
{
}
