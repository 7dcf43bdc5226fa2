// Stand-in for the FFImageLoading.Maui package's SvgCachedImage (not served here): a plain Image
// (no SVG decoding, no cache) that keeps the cache duration the app sets.
namespace FFImageLoading.Maui;

public class SvgCachedImage : Image
{
    /// <summary>
    /// How long a downloaded image would stay cached.
    /// </summary>
    public TimeSpan CacheDuration { get; set; }
}
