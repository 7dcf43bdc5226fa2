/*
 * Maps the MAUI DeviceInfo.Platform reported at runtime onto the app's RuntimePlatform enum,
 * recognising only iOS and Android.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Mobile.Services
{
    public class DeviceService : IDeviceService
    {
        public RuntimePlatform GetRuntimePlatform()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                return RuntimePlatform.iOS;
            }

            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                return RuntimePlatform.Android;
            }

            // Any other platform, such as Windows or macOS, reports Unknown.
            return RuntimePlatform.Unknown;
        }
    }
}
