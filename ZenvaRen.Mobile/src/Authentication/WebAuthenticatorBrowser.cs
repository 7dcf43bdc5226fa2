using IdentityModel.Client;
using IdentityModel.OidcClient.Browser;
using ZenvaRen.Core.Services.FeatureProvider;

namespace ZenvaRen.Mobile.Authentication;

/// <summary>
/// The sign-in client's browser: the system's web authenticator shows the sign-in page and returns
/// when the server redirects to the app's callback URI.
/// </summary>
public class WebAuthenticatorBrowser : IdentityModel.OidcClient.Browser.IBrowser
{
    public WebAuthenticatorBrowser(IFeatureProvider featureProvider)
    {
    }

    public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
    {
        try
        {
            var result = await WebAuthenticator.AuthenticateAsync(new Uri(options.StartUrl), new Uri(options.EndUrl));
            // The client reads the callback's parameters from a URL, so they are put back on one.
            var response = new RequestUrl(options.EndUrl).Create(new Parameters(result.Properties));
            return new BrowserResult { ResultType = BrowserResultType.Success, Response = response };
        }
        catch (TaskCanceledException)
        {
            return new BrowserResult { ResultType = BrowserResultType.UserCancel, Error = BrowserResultType.UserCancel.ToString() };
        }
    }
}
