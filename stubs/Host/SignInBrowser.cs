// Stand-in for the Android device's browser in a sign-in (MAUI WebAuthenticator): it loads the sign-in server's
// pages over HTTP as the user's browser would and shows each on the host's screen (its text, its form fields as
// entries, its buttons). Fields start with the stand-in server's test user, so a tap on "Sign in" signs alex in;
// typed values replace them. Redirects are followed; the one to the callback URI goes back to the app as a VIEW
// intent, which its WebAuthenticatorCallbackActivity receives. Backing out cancels, as closing the browser does.
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Stubs;
using Microsoft.Maui.Authentication;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Host;

sealed class WebAuthenticatorStandIn(UiLoop loop) : IWebAuthenticator
{
    public Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions options) => AuthenticateAsync(options, CancellationToken.None);

    public async Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions options, CancellationToken cancellationToken)
    {
        var browser = new SignInBrowser(options, loop);
        using (cancellationToken.Register(browser.Close))
            return await browser.RunAsync();
    }
}

/// <summary>The browser while it is open; the screen shows its page above the app.</summary>
sealed class SignInBrowser(WebAuthenticatorOptions options, UiLoop loop)
{
    const string TestUser = "alex@example.com", TestPassword = "test";

    readonly HttpClient http = new(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
    readonly TaskCompletionSource<WebAuthenticatorResult> result = new(TaskCreationOptions.RunContinuationsAsynchronously);

    public static SignInBrowser Current { get; private set; }
    public ContentPage Page { get; private set; }

    public async Task<WebAuthenticatorResult> RunAsync()
    {
        Current = this;
        WebAuthenticatorCallbackActivity.CallbackReceived += OnCallback;
        try
        {
            await Load(new HttpRequestMessage(HttpMethod.Get, options.Url));
            return await result.Task;
        }
        finally
        {
            WebAuthenticatorCallbackActivity.CallbackReceived -= OnCallback;
            Current = null;
            http.Dispose();
        }
    }

    /// <summary>The user backs out of the browser.</summary>
    public void Close() => result.TrySetCanceled();

    void OnCallback(Uri uri) => result.TrySetResult(new WebAuthenticatorResult(uri, options.ResponseDecoder));

    async Task Load(HttpRequestMessage request)
    {
        try
        {
            using var response = await http.SendAsync(request);
            if (response.Headers.Location is { } location)
            {
                var next = new Uri(request.RequestUri, location);
                if (next.Scheme is "http" or "https" && !next.ToString().StartsWith(options.CallbackUrl.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    await Load(new HttpRequestMessage(HttpMethod.Get, next));
                    return;
                }
                await loop.RunAsync(() => AndroidDevice.Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse(next.ToString()))));
                if (!result.Task.IsCompleted)
                    Show(next, $"<p>No app on the device opens {next}</p>");
                return;
            }
            Show(request.RequestUri, await response.Content.ReadAsStringAsync());
        }
        catch (HttpRequestException e)
        {
            Show(request.RequestUri, $"<p>This site can't be reached: {e.Message}</p>");
        }
    }

    /// <summary>Shows the page: its paragraphs as labels, then its form's inputs as entries and its buttons, which post the form.</summary>
    void Show(Uri url, string html)
    {
        static string Text(string s) => WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]*>", " ")).Trim();
        static string Attr(string tag, string name) => Regex.Match(tag, $@"\b{name}=""([^""]*)""") is { Success: true } m ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        var layout = new VerticalStackLayout();
        var form = Regex.Match(html, "<form([^>]*)>(.*?)</form>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        foreach (var p in Regex.Matches(html, "<p>(.*?)</p>", RegexOptions.Singleline).Select(m => Text(m.Groups[1].Value)).Where(t => t != ""))
            layout.Add(new Label { Text = p });
        if (layout.Count == 0 && !form.Success)
            layout.Add(new Label { Text = Text(Regex.Replace(html, "<title>.*?</title>", "")) });
        var fields = new List<(string Name, Func<string> Value)>();
        foreach (Match input in Regex.Matches(form.Groups[2].Value, "<input([^>]*)>"))
        {
            var (name, type, value) = (Attr(input.Value, "name"), Attr(input.Value, "type"), Attr(input.Value, "value"));
            if (type == "hidden")
            {
                fields.Add((name, () => value));
                continue;
            }
            var entry = new Entry { Placeholder = name, IsPassword = type == "password", Text = value ?? (type == "password" ? TestPassword : TestUser) };
            layout.Add(entry);
            fields.Add((name, () => entry.Text));
        }
        var action = new Uri(url, Attr(form.Groups[1].Value, "action") ?? "");
        foreach (Match button in Regex.Matches(form.Groups[2].Value, "<button[^>]*>(.*?)</button>", RegexOptions.Singleline))
            layout.Add(new Button
            {
                Text = Text(button.Groups[1].Value),
                Command = new Command(async () => await Load(new HttpRequestMessage(HttpMethod.Post, action)
                {
                    Content = new FormUrlEncodedContent(fields.Select(f => KeyValuePair.Create(f.Name, f.Value()))),
                })),
            });
        Page = new ContentPage { Title = $"browser: {Text(Regex.Match(html, "<title>(.*?)</title>").Groups[1].Value)} ({url.Authority})", Content = layout };
    }
}
