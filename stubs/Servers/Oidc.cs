// Stand-in for the app's OpenID Connect sign-in server (authorization code flow with PKCE, as
// IdentityModel.OidcClient drives it): discovery, jwks, authorize (a sign-in form for the seeded test
// users), token (code and refresh), userinfo and end session. Access tokens it issues are the bearer
// tokens the other stand-ins accept; id_tokens are RS256-signed with a key made at start or kept in the data folder.
using System.Buffers.Text;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.WebUtilities;

namespace ZenvaRen.Servers;

/// <summary>
/// Ignores authorize parameters such as prompt, max_age and login_hint, so it shows the sign-in
/// form even for prompt=none, unlike an OpenID Connect provider, which must then answer with an
/// error such as login_required and show no page.
/// </summary>
internal static class Oidc
{
    public static string Base(HttpRequest request) => $"{request.Scheme}://{request.Host}";

    public static void Map(WebApplication app, State state)
    {
        app.MapGet("/.well-known/openid-configuration", (HttpRequest request) =>
        {
            var b = Base(request);
            return Results.Json(new
            {
                issuer = b,
                authorization_endpoint = b + "/connect/authorize",
                token_endpoint = b + "/connect/token",
                userinfo_endpoint = b + "/connect/userinfo",
                end_session_endpoint = b + "/connect/endsession",
                jwks_uri = b + "/.well-known/jwks",
                scopes_supported = new[] { "openid", "profile", "email", "offline_access" },
                response_types_supported = new[] { "code" },
                grant_types_supported = new[] { "authorization_code", "refresh_token" },
                subject_types_supported = new[] { "public" },
                id_token_signing_alg_values_supported = new[] { "RS256" },
                code_challenge_methods_supported = new[] { "S256" },
                token_endpoint_auth_methods_supported = new[] { "none" },
            });
        });
        app.MapGet("/.well-known/jwks", () =>
        {
            var key = state.Key.ExportParameters(false);
            return Results.Json(new { keys = new[] { new { kty = "RSA", use = "sig", alg = "RS256", kid = state.Kid,
                n = Base64Url.EncodeToString(key.Modulus), e = Base64Url.EncodeToString(key.Exponent) } } });
        });
        app.MapMethods("/connect/authorize", ["GET", "POST"], (HttpRequest request) => Authorize(request.HttpContext, state));
        app.MapPost("/connect/token", (HttpRequest request) => Token(request.HttpContext, state));
        app.MapMethods("/connect/userinfo", ["GET", "POST"], (HttpRequest request) => state.Bearer(request) is { } grant
            ? Results.Json(new { sub = grant.User.Sub, name = grant.Has("profile") ? grant.User.Name : null, email = grant.Has("email") ? grant.User.Email : null })
            : Results.Json(new { error = "invalid_token" }, statusCode: 401));
        app.MapGet("/connect/endsession", (HttpRequest request) =>
        {
            // Ends the session the id_token_hint names: its access and refresh tokens stop working.
            var sid = (string)state.ReadJwt(request.Query["id_token_hint"])?["sid"];
            foreach (var store in new[] { state.AccessTokens, state.RefreshTokens })
            {
                foreach (var entry in store.Where(e => sid != null && e.Value.Sid == sid)) store.TryRemove(entry.Key, out _);
            }
            state.Save();
            // Any post_logout_redirect_uri is followed, unlike an OpenID Connect provider, which
            // redirects only to a post-logout URI registered for the client.
            string after = request.Query["post_logout_redirect_uri"];
            return string.IsNullOrEmpty(after) ? Results.Content("You are signed out.") : Results.Redirect(WithQuery(after, ("state", request.Query["state"])));
        });
    }

    private static string WithQuery(string uri, params (string Key, string Value)[] values) =>
        QueryHelpers.AddQueryString(uri, values.Where(v => !string.IsNullOrEmpty(v.Value)).Select(v => new KeyValuePair<string, string>(v.Key, v.Value)));

    /// <summary>
    /// GET shows the sign-in form; the form posts back (username = the user's email, password) to the
    /// same address, and a known user is sent to redirect_uri with a one-use code and the state.
    /// </summary>
    private static async Task<IResult> Authorize(HttpContext context, State state)
    {
        var q = context.Request.Query;
        // Any client_id and any absolute redirect_uri are accepted as given, unlike an OpenID
        // Connect provider, which requires the redirect_uri to match one registered for that
        // client.
        string clientId = q["client_id"], redirect = q["redirect_uri"], scope = q["scope"];
        if (q["response_type"] != "code" || string.IsNullOrEmpty(clientId) || !Uri.TryCreate(redirect, UriKind.Absolute, out _))
        {
            return Results.BadRequest("invalid_request: response_type=code, client_id and an absolute redirect_uri are required.");
        }
        if (string.IsNullOrEmpty(q["code_challenge"]) || q["code_challenge_method"] != "S256")
        {
            return Results.Redirect(WithQuery(redirect, ("error", "invalid_request"), ("error_description", "PKCE with S256 is required."), ("state", q["state"])));
        }
        string problem = null;
        if (HttpMethods.IsPost(context.Request.Method))
        {
            var form = await context.Request.ReadFormAsync();
            var user = state.UserByEmail(form["username"]);
            if (user != null && user.Password == form["password"])
            {
                var code = State.NewToken();
                var now = DateTimeOffset.UtcNow;
                state.Codes[code] = new Grant(user, clientId, scope, Guid.NewGuid().ToString("N"), now, now.AddMinutes(5), redirect, q["code_challenge"], q["nonce"]);
                return Results.Redirect(WithQuery(redirect, ("code", code), ("state", q["state"]), ("scope", scope)));
            }
            problem = "Unknown email address or wrong password.";
        }
        var action = WebUtility.HtmlEncode(context.Request.Path + context.Request.QueryString);
        return Results.Content($"""
            <!doctype html><title>Sign in</title>
            <form method="post" action="{action}"><p>{problem}</p>
            <label>Email <input name="username" type="email"></label>
            <label>Password <input name="password" type="password"></label>
            <button>Sign in</button></form>
            """, "text/html");
    }

    private static async Task<IResult> Token(HttpContext context, State state)
    {
        var form = await context.Request.ReadFormAsync();
        string clientId = form["client_id"];
        Grant grant;
        switch ((string)form["grant_type"])
        {
            case "authorization_code":
                if (!state.Codes.TryRemove(form["code"].ToString(), out grant) || grant.Expires < DateTimeOffset.UtcNow
                    || grant.ClientId != clientId || grant.RedirectUri != form["redirect_uri"])
                {
                    return Fail("invalid_grant", "The code is unknown, used, expired or was issued to another client or redirect URI.");
                }
                var verifier = Base64Url.EncodeToString(SHA256.HashData(Encoding.ASCII.GetBytes(form["code_verifier"].ToString())));
                if (verifier != grant.Challenge) return Fail("invalid_grant", "The code verifier does not match the code challenge.");
                break;
            case "refresh_token":
                if (!state.RefreshTokens.TryRemove(form["refresh_token"].ToString(), out grant) || grant.Expires < DateTimeOffset.UtcNow || grant.ClientId != clientId)
                {
                    return Fail("invalid_grant", "The refresh token is unknown, used, expired or was issued to another client.");
                }
                grant = grant with { Nonce = null };
                break;
            default:
                return Fail("unsupported_grant_type", "Only authorization_code and refresh_token are supported.");
        }

        // A new access token each time; a refresh token only with offline_access, replaced on each use.
        var now = DateTimeOffset.UtcNow;
        var access = State.NewToken();
        state.AccessTokens[access] = grant with { Expires = now.AddHours(1) };
        string refresh = null;
        if (grant.Has("offline_access"))
        {
            state.RefreshTokens[refresh = State.NewToken()] = grant with { Expires = now.AddDays(30) };
        }
        state.Save();
        var claims = new Dictionary<string, object>
        {
            ["iss"] = Base(context.Request), ["sub"] = grant.User.Sub, ["aud"] = grant.ClientId, ["iat"] = now.ToUnixTimeSeconds(),
            ["exp"] = now.AddHours(1).ToUnixTimeSeconds(), ["auth_time"] = grant.AuthTime.ToUnixTimeSeconds(), ["sid"] = grant.Sid,
        };
        if (grant.Nonce != null) claims["nonce"] = grant.Nonce;
        return Results.Json(new
        {
            access_token = access, token_type = "Bearer", expires_in = 3600, scope = grant.Scope, refresh_token = refresh,
            id_token = grant.Has("openid") ? state.Jwt(claims) : null,
        });
    }

    private static IResult Fail(string error, string description) => Results.Json(new { error, error_description = description }, statusCode: 400);
}
