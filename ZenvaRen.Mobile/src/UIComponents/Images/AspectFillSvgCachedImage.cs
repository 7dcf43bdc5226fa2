using FFImageLoading.Maui;

namespace ZenvaRen.Mobile.UIComponents.Images;

/// <summary>
/// A cached SVG image that fills its frame, cropping what overflows.
/// </summary>
public class AspectFillSvgCachedImage : SvgCachedImage
{
    public AspectFillSvgCachedImage()
    {
        Aspect = Aspect.AspectFill;
    }
}
