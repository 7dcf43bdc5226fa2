namespace ZenvaRen.Mobile.Pages
{
    /// <summary>
    /// Marks the root page of a main tab: on Android it handles its first appearance only when its
    /// tab is selected (BottomNavigationPage.OnCurrentPageChanged).
    /// </summary>
    public interface IMainTabbedPage
    {
    }
}
