using Android.App;
using Android.Content;
using Android.Content.PM;
using Microsoft.Maui.Authentication;


namespace ZenvaRen.Mobile
{
    // Intercepts a custom scheme callback URI from the browser Activity
    // For more info: https://learn.microsoft.com/xamarin/essentials/web-authenticator
    [Activity(NoHistory = true, LaunchMode = LaunchMode.SingleTop, Exported = true)]
    [IntentFilter(new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "com.weldaren",
        DataHost = "auth")]
    public class WebAuthenticationCallbackActivity : WebAuthenticatorCallbackActivity
    {
    }
}
