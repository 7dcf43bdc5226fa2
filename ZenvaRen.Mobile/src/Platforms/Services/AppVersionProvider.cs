/*
 * Reads the installed package's version name from the Android package manager on every access and
 * passes it through App.AppVersion; nothing is cached.
 */
using Android.App;
using Android.Content.PM;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Mobile.Platforms.Services
{
    public class AppVersionProvider : IAppVersionProvider
    {
        public string AppVersion
        {
            get
            {
                var context = global::Android.App.Application.Context;

                return App.AppVersion(context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName);
            }
        }
    }
}
