// Stand-in for the CommunityToolkit.Maui package's start-up extension (not served here).
namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
    /// <summary>
    /// The toolkit registers its handlers here; the stand-in's converters and behaviour need none.
    /// </summary>
    public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
