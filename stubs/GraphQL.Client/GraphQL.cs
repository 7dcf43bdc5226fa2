// Stand-in for the GraphQL.Client package's core types (GraphQLRequest, GraphQLResponse<T>,
// GraphQLError, Map); that package is not served here. Only the members the SDK uses.
using Newtonsoft.Json;

namespace GraphQL;

/// <summary>A GraphQL request: serialized as {"query":..,"variables":{..}}.</summary>
public class GraphQLRequest
{
    [JsonProperty("query")]
    public string Query { get; set; } = "";

    [JsonProperty("variables", NullValueHandling = NullValueHandling.Ignore)]
    public object? Variables { get; set; }
}

/// <summary>The {data, errors} reply of a GraphQL server.</summary>
public class GraphQLResponse<T>
{
    [JsonProperty("data")]
    public T Data { get; set; } = default!;

    [JsonProperty("errors")]
    public GraphQLError[]? Errors { get; set; }
}

public class GraphQLError
{
    [JsonProperty("message")]
    public string Message { get; set; } = "";

    [JsonProperty("extensions")]
    public Map? Extensions { get; set; }
}

/// <summary>A JSON object whose string values come back as System.String.</summary>
public class Map : Dictionary<string, object>
{
}
