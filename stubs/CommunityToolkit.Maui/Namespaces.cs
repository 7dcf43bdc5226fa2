// Stand-in for namespaces of the CommunityToolkit.Maui package (not served here) that the app
// only imports: each holds one empty type so that its `using` resolves.
namespace CommunityToolkit.Maui.Views
{
    public static class NamespaceAnchor { }
}

namespace CommunityToolkit.Maui.Extensions
{
    public static class NamespaceAnchor { }
}

namespace CommunityToolkit.Maui.Core.Extensions
{
    public static class NamespaceAnchor { }
}

namespace CommunityToolkit.Maui.Core.Primitives
{
    public static class NamespaceAnchor { }
}

namespace CommunityToolkit.Maui.Core.Views
{
    public static class NamespaceAnchor { }
}
