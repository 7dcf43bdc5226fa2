// Stand-in for the GraphQL.Client package's HTTP client, serializer and abstractions; that package
// is not served here. It really POSTs the request and parses {data, errors}.
using System.Net;
using System.Text;
using GraphQL.Client.Abstractions;
using Newtonsoft.Json;

namespace GraphQL.Client.Abstractions
{
    public interface IGraphQLJsonSerializer
    {
        string SerializeToString(GraphQLRequest request);

        T DeserializeFromString<T>(string json);
    }
}

namespace GraphQL.Client.Abstractions.Websocket
{
    /// <summary>
    /// This stub declares no members of its own, unlike the library's interface, which adds the
    /// methods for serializing and reading websocket messages.
    /// </summary>
    public interface IGraphQLWebsocketJsonSerializer : IGraphQLJsonSerializer
    {
    }
}

namespace GraphQL.Client.Serializer.Newtonsoft
{
    public class NewtonsoftJsonSerializer : Abstractions.Websocket.IGraphQLWebsocketJsonSerializer
    {
        public JsonSerializerSettings JsonSerializerSettings { get; } = new JsonSerializerSettings();

        public string SerializeToString(GraphQLRequest request)
            => JsonConvert.SerializeObject(request, JsonSerializerSettings);

        public T DeserializeFromString<T>(string json)
            => JsonConvert.DeserializeObject<T>(json, JsonSerializerSettings)!;
    }
}

namespace GraphQL.Client.Http
{
    public class GraphQLHttpClientOptions
    {
        /// <summary>Null posts to the HttpClient's BaseAddress.</summary>
        public Uri? EndPoint { get; set; }

        public string MediaType { get; set; } = "application/json";
    }

    public class GraphQLHttpRequest : GraphQLRequest
    {
        public virtual HttpRequestMessage ToHttpRequestMessage(GraphQLHttpClientOptions options, IGraphQLJsonSerializer serializer)
            => new(HttpMethod.Post, options.EndPoint)
            {
                Content = new StringContent(serializer.SerializeToString(this), Encoding.UTF8, options.MediaType)
            };
    }

    public class GraphQLHttpRequestException : Exception
    {
        public GraphQLHttpRequestException(HttpStatusCode statusCode, string content)
            : base($"The HTTP request failed with status code {statusCode}")
        {
            StatusCode = statusCode;
            Content = content;
        }

        public HttpStatusCode StatusCode { get; }

        public string Content { get; }
    }

    /// <summary>Sends queries over the given HttpClient, which stays the caller's.</summary>
    public class GraphQLHttpClient : IDisposable
    {
        private readonly GraphQLHttpClientOptions options;
        private readonly IGraphQLJsonSerializer serializer;
        private readonly HttpClient httpClient;

        public GraphQLHttpClient(GraphQLHttpClientOptions options, IGraphQLJsonSerializer serializer, HttpClient httpClient)
        {
            this.options = options;
            this.serializer = serializer;
            this.httpClient = httpClient;
        }

        public async Task<GraphQLResponse<TResponse>> SendQueryAsync<TResponse>(GraphQLRequest request, CancellationToken cancellationToken = default)
        {
            var message = request is GraphQLHttpRequest httpRequest
                ? httpRequest.ToHttpRequestMessage(options, serializer)
                : new GraphQLHttpRequest { Query = request.Query, Variables = request.Variables }.ToHttpRequestMessage(options, serializer);
            using var reply = await httpClient.SendAsync(message, cancellationToken);
            var content = await reply.Content.ReadAsStringAsync(cancellationToken);
            if (!reply.IsSuccessStatusCode && reply.StatusCode != HttpStatusCode.BadRequest)
            {
                throw new GraphQLHttpRequestException(reply.StatusCode, content);
            }

            return serializer.DeserializeFromString<GraphQLResponse<TResponse>>(content);
        }

        public void Dispose()
        {
        }
    }
}
