namespace ZenvaRen.Mobile.Views.Web
{
    /// <summary>
    /// What started a CustomWebView navigation.
    /// </summary>
    public enum CustomWebNavigationEvent
    {
        Back,
        Forward,
        NewPage,
        Refresh
    }
}
