/*
 * Reads the HTTP proxy host and port from the Java system properties and builds a WebProxy from
 * them, or returns null when either is unset.
 */
using ZenvaRen.Api.SDK;
using Java.Lang;
using System.Net;

namespace ZenvaRen.Mobile.Platforms.Services
{
    public class ProxyInfoProvider : IProxyInfoProvider
    {
        public WebProxy GetProxySettings()
        {
            var proxyHost = JavaSystem.GetProperty("http.proxyHost");
            var proxyPort = JavaSystem.GetProperty("http.proxyPort");

            if (string.IsNullOrEmpty(proxyHost) || string.IsNullOrEmpty(proxyPort))
            {
                return null;
            }

            return new WebProxy($"{proxyHost}:{proxyPort}");
        }
    }
}
