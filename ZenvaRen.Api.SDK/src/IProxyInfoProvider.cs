/*
 * Returns outgoing proxy settings as a System.Net WebProxy.
 */
using System.Net;

namespace ZenvaRen.Api.SDK
{
    public interface IProxyInfoProvider
    {
        WebProxy GetProxySettings();
    }
}
