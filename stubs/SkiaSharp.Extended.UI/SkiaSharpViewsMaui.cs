// Stand-in for the SkiaSharp.Views.Maui namespace (package not served here), which one app file
// imports without using anything in it: one empty type so the `using` resolves.
namespace SkiaSharp.Views.Maui;

public static class NamespaceAnchor { }
