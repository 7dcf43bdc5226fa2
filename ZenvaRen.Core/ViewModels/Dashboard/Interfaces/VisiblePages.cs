namespace ZenvaRen.Core.ViewModels.Dashboard.Interfaces;

/// <summary>
/// The dashboard's pages, as far as the user has scrolled.
/// </summary>
public enum VisiblePages
{
    Home
}
