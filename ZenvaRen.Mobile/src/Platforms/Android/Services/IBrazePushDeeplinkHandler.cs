using Com.Braze;

namespace ZenvaRen.Mobile.Platforms.Android.Services
{
    /// <summary>
    /// Opens the links of Braze pushes and in-app messages.
    /// </summary>
    public interface IBrazePushDeeplinkHandler : IBrazeDeeplinkHandler
    {
    }
}
