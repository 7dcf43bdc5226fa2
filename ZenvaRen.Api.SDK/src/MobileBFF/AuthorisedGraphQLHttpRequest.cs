/*
 * Turns a GraphQL request into an HTTP POST whose body is the serialized request, adding a bearer
 * Authorization header when a token exists, a subscription key header and a client version header.
 */
using GraphQL;
using GraphQL.Client.Abstractions;
using GraphQL.Client.Http;
using System.Net.Http.Headers;
using System.Text;

namespace ZenvaRen.Api.SDK.MobileBFF;

public class AuthorisedGraphQLHttpRequest : GraphQLHttpRequest
{
    private static readonly string BearerHeaderKey = "Bearer";
    private static readonly string SubscriptionHeaderKey = "Con-Subscription-Key";
    private static readonly string ClientVersionHeader = "X-Weldaren-Client-Version";

    private readonly string subscriptionKey;
    private readonly string? bearerToken;
    private readonly string versionNumber;

    public AuthorisedGraphQLHttpRequest(string subscriptionKey, string? bearerToken, string versionNumber)
    {
        this.subscriptionKey = subscriptionKey;
        this.bearerToken = bearerToken;
        this.versionNumber = versionNumber;
    }

    override public HttpRequestMessage ToHttpRequestMessage(GraphQLHttpClientOptions options, IGraphQLJsonSerializer serializer)
    {
        // The request object itself is serialized, so the Query and Variables a caller set become
        // the JSON body.
        var request = new HttpRequestMessage(HttpMethod.Post, options.EndPoint)
        {
            Content = new StringContent(serializer.SerializeToString(this), Encoding.UTF8, options.MediaType)
        };

        // Replaces the Content-Type that StringContent set, which carried a charset parameter,
        // with the bare media type.
        request.Content.Headers.ContentType = new MediaTypeHeaderValue(options.MediaType);

        // A null token leaves Authorization unset; the other two headers are still added.
        if (bearerToken != null)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue(BearerHeaderKey, bearerToken);
        }

        request.Headers.Add(SubscriptionHeaderKey, subscriptionKey);
        request.Headers.Add(ClientVersionHeader, versionNumber);

        return request;
    }
}
