// Stand-in for the `Maui.Tabs` namespace that two app files import from the Sharpnado.Tabs.Maui
// package (not served here) without using anything in it: one empty type so the `using` resolves.
namespace Maui.Tabs;

public static class NamespaceAnchor { }
