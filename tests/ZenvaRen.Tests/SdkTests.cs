/*
 * Checks how the SDK clients build requests and map replies without a network. Each test routes an
 * HttpClient through ReplyHandler, calls one service method, then asserts on both the mapped
 * result and the request the handler captured. The cases are the BFF gift query with a mixed error
 * list, a 401 reply, and the auth-token call made through RestServiceFactory.
 */
using System.Net;
using System.Reactive.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using ZenvaRen.Api.SDK;
using ZenvaRen.Api.SDK.Braze;
using ZenvaRen.Api.SDK.Common;
using ZenvaRen.Api.SDK.MobileBFF;
using Xunit;

namespace ZenvaRen.Tests;

public class SdkTests
{
    /// <summary>Answers every request with one reply and keeps what was sent.</summary>
    private class ReplyHandler(HttpStatusCode status, string body) : HttpMessageHandler
    {
        /// <summary>
        /// Set by SendAsync on each call, so after an awaited service call they hold the last
        /// request that was sent.
        /// </summary>
        public HttpRequestMessage Request;
        public string RequestBody;

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Request = request;
            // The body is read during the send so tests can parse it afterwards; it stays null
            // when the request has no content.
            RequestBody = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
            return new HttpResponseMessage(status) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>
    /// The key and token values are fixed, and tests expect them back as the subscription-key
    /// header and as "Bearer token".
    /// </summary>
    private static MobileBFFService Bff(ReplyHandler handler) => new("key", () => Task.FromResult("token"),
        new MobileBFFApi(new HttpClient(handler) { BaseAddress = new Uri("http://127.0.0.1/mobile") }, "1.0"));

    [Fact]
    public async Task GiftLookupSendsItsQueryVariableAndMapsErrorsWithoutExtensions()
    {
        var handler = new ReplyHandler(HttpStatusCode.OK,
            "{\"data\":{\"gift\":null},\"errors\":[{\"message\":\"no gift\"},{\"message\":\"bad ref\",\"extensions\":{\"code\":\"INVALID_REF\"}}]}");

        var result = await Bff(handler).GetGiftById("u1");

        var sent = JObject.Parse(handler.RequestBody);
        Assert.Equal("u1", (string)sent["variables"]["uid"]);
        Assert.Equal("Bearer token", handler.Request.Headers.Authorization.ToString());
        Assert.Equal("key", handler.Request.Headers.GetValues("Con-Subscription-Key").Single());
        Assert.Equal(new[] { "no gift", "bad ref" }, result.Error.Errors.Select(e => e.Error));
        // The first error has no extensions object, so its mapped Code is expected to be null
        // rather than the mapping failing.
        Assert.Equal(new string[] { null, "INVALID_REF" }, result.Error.Errors.Select(e => e.Code));
    }

    [Fact]
    public async Task UnauthorizedBffReplyIsAnAuthenticationError()
    {
        var result = await Bff(new ReplyHandler(HttpStatusCode.Unauthorized, "")).GetUserProfile();

        Assert.True(result.Error.IsAuthenticationError());
    }

    [Fact]
    public async Task BrazeTokenComesThroughRefitWithTheBearer()
    {
        var handler = new ReplyHandler(HttpStatusCode.OK, "{\"token\":\"jwt\"}");
        var service = new BrazeAuthService(() => Task.FromResult("user-token"),
            new RestServiceFactory<IBrazeAuthApi>(new HttpClient(handler) { BaseAddress = new Uri("http://127.0.0.1/") }));

        var result = await service.GetAuthToken();

        Assert.Equal("jwt", result.Response.Token);
        Assert.Equal("/api/jwtprovider/brazejwt", handler.Request.RequestUri.AbsolutePath);
        Assert.Equal("Bearer user-token", handler.Request.Headers.Authorization.ToString());
    }
}
