/*
 * Exposes the mobile backend's GraphQL queries as async methods over one GraphQL client built on a
 * caller-supplied HttpClient. Each method takes a query text from the request holder classes and
 * wraps it, with any variables, in an AuthorisedGraphQLHttpRequest. That request carries the
 * caller's subscription key and token plus the stored app version, and is then sent. Responses
 * come back as GraphQLResponse objects with no error checking here, so callers must inspect them.
 * Dispose releases the GraphQL client, and no method guards against use afterwards.
 */
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Api.SDK.MobileBFF.User;
using ZenvaRen.Api.SDK.MobileBFF.VehicleDetails;
using GraphQL;
using GraphQL.Client.Http;
using GraphQL.Client.Serializer.Newtonsoft;
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.MobileBFF;

public class MobileBFFApi : IMobileBFFApi, IDisposable
{
    private readonly GraphQLHttpClient graphQLHttpClient;
    /// <summary>
    /// Stored once and sent as the client version header on every request this instance builds.
    /// </summary>
    private readonly string appVersion;

    public MobileBFFApi(HttpClient httpClient, string appVersion)
    {
        var graphQLOptions = new GraphQLHttpClientOptions();
        // Null values are dropped from the JSON, so a null variable is omitted from the request
        // rather than sent as null; TypeNameHandling.None keeps type metadata out of payloads.
        var jsonSerializer = new NewtonsoftJsonSerializer
        {
            JsonSerializerSettings =
            {
                NullValueHandling = NullValueHandling.Ignore,
                TypeNameHandling = TypeNameHandling.None
            }
        };

        // The supplied HttpClient does the transport; default options are used as is.
        this.graphQLHttpClient = new GraphQLHttpClient(graphQLOptions, jsonSerializer, httpClient);
        this.appVersion = appVersion;
    }

    public async Task<GraphQLResponse<QuoteStatusRewardsAndGiftsResponse>> GetAccountStatusRewardsAndGifts(string subscriptionKey, string bearerToken)
    {
        var queryString = RewardRequests.GetQuoteStatusRewardsAndGifts;

        // The token is forwarded even if null, in which case no Authorization header is sent.
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString };

        // Any GraphQL errors arrive inside the returned response and are not examined here.
        return await graphQLHttpClient.SendQueryAsync<QuoteStatusRewardsAndGiftsResponse>(request);
    }

    public async Task<GraphQLResponse<ClaimResponseType>> GetClaimById(string subscriptionKey, string bearerToken, int claimId)
    {
        var queryString = RewardRequests.GetClaimById;

        // Anonymous object property names become the variable names, so this sends a single
        // variable called claimId.
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { claimId }};

        return await graphQLHttpClient.SendQueryAsync<ClaimResponseType>(request);
    }

    public async Task<GraphQLResponse<ClaimLinkResponseType>> GetClaimLink(string subscriptionKey, string bearerToken)
    {
        var queryString = RewardRequests.GetClaimLink;

        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString };

        return await graphQLHttpClient.SendQueryAsync<ClaimLinkResponseType>(request);
    }

    public async Task<GraphQLResponse<GiftResponseType>> GetGiftByUid(string subscriptionKey, string bearerToken, string giftUid)
    {
        var queryString = RewardRequests.GetGiftByUid;

        // The property is renamed so the variable is sent as uid, not giftUid.
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { uid = giftUid }};

        return await graphQLHttpClient.SendQueryAsync<GiftResponseType>(request);
    }

    public async Task<GraphQLResponse<ClaimCodeResponseType>> GetClaimCode(string subscriptionKey, string bearerToken, int claimId, DateTime date)
    {
        var queryString = RewardRequests.GetClaimCode;

        // Newtonsoft writes the DateTime as ISO 8601 text, and its Kind decides the zone suffix: a
        // Utc value ends in Z, a Local value gets an offset, and an Unspecified one gets neither.
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { claimId, date }};

        return await graphQLHttpClient.SendQueryAsync<ClaimCodeResponseType>(request);
    }

    public async Task<GraphQLResponse<MotorMultiQuoteResponse>> GetMotorQuotes(string subscriptionKey, string? bearerToken, int skip)
    {
        var queryString = QuoteRequests.GetMotorQuotes;
        // skip goes through unchecked, so a negative value reaches the server as is.
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { skip }};

        return await this.graphQLHttpClient.SendQueryAsync<MotorMultiQuoteResponse>(request);
    }

    public async Task<GraphQLResponse<MotorSingleQuoteResponse>> GetMotorQuoteById(string subscriptionKey, string? bearerToken, string activityIdentifier)
    {
        var queryString = QuoteRequests.GetMotorQuoteById;

        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { activityIdentifier } };

        return await this.graphQLHttpClient.SendQueryAsync<MotorSingleQuoteResponse>(request);
    }

    public async Task<GraphQLResponse<VanMultiQuoteResponse>> GetVanQuotes(string subscriptionKey, string? bearerToken, string after)
    {
        // An empty after picks the initial query and any other value picks the follow-up query;
        // after is sent either way. Example: after "" gives GetVanInitialQuotes with after = "",
        // and after "abc" gives GetVanQuotes. A null after is not equal to string.Empty, so it
        // also gives GetVanQuotes and, because nulls are ignored, no after variable at all.
        var queryString = after == string.Empty ? QuoteRequests.GetVanInitialQuotes : QuoteRequests.GetVanQuotes;
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { after } };
        return await graphQLHttpClient.SendQueryAsync<VanMultiQuoteResponse>(request);
    }

    public async Task<GraphQLResponse<HomeMultiQuoteResponse>> GetHomeQuotes(string subscriptionKey, string? bearerToken, int skip)
    {
        var queryString = QuoteRequests.GetHomeQuotes;
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { skip } };

        return await this.graphQLHttpClient.SendQueryAsync<HomeMultiQuoteResponse>(request);
    }

    public async Task<GraphQLResponse<HomeSingleQuoteResponse>> GetHomeQuoteById(string subscriptionKey, string? bearerToken, string activityIdentifier)
    {
        var queryString = QuoteRequests.GetHomeQuoteById;

        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { activityIdentifier } };

        return await this.graphQLHttpClient.SendQueryAsync<HomeSingleQuoteResponse>(request);
    }

    public async Task<GraphQLResponse<TravelMultiQuoteResponse>> GetTravelQuotes(string subscriptionKey, string? bearerToken, string after)
    {
        // Same cursor rule as the van quotes: only an exactly empty string selects the initial
        // query.
        var queryString = after == string.Empty ? QuoteRequests.GetTravelInitialQuotes : QuoteRequests.GetTravelQuotes;
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { after } };

        return await graphQLHttpClient.SendQueryAsync<TravelMultiQuoteResponse>(request);
    }

    public async Task<GraphQLResponse<PetMultiQuoteResponse>> GetPetQuotes(string subscriptionKey, string? bearerToken, string after)
    {
        // Same empty-string switch; a null after takes the follow-up query with no after variable.
        var queryString = after == string.Empty ? QuoteRequests.GetPetInitialQuotes : QuoteRequests.GetPetQuotes;
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { after }};

        return await graphQLHttpClient.SendQueryAsync<PetMultiQuoteResponse>(request);
    }

    public async Task<GraphQLResponse<MotorbikeMultiQuoteResponse>> GetMotorbikeQuotes(string subscriptionKey, string? bearerToken, string after)
    {
        // Same empty-string switch as the other cursor-paged methods.
        var queryString = after == string.Empty ? QuoteRequests.GetMotorbikeInitialQuotes : QuoteRequests.GetMotorbikeQuotes;
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { after } };

        return await graphQLHttpClient.SendQueryAsync<MotorbikeMultiQuoteResponse>(request);
    }

    public async Task<GraphQLResponse<AllRecentQuoteResponse>> GetRecentVehicleQuotes(string subscriptionKey, string? bearerToken, int skip, QuotesNeedsUpdates quotesNeedsUpdates)
    {
        // The query text is built per call from quotesNeedsUpdates instead of a fixed constant,
        // while the variables stay just skip.
        var queryString = QuoteRequests.GetRecentVehicleQuotes(quotesNeedsUpdates);
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { skip }};

        return await graphQLHttpClient.SendQueryAsync<AllRecentQuoteResponse>(request);
    }

    public async Task<GraphQLResponse<AllRecentQuoteResponse>> GetRecentOtherQuotes(string subscriptionKey, string? bearerToken, int skip, QuotesNeedsUpdates quotesNeedsUpdates)
    {
        // Mirrors the vehicle variant with a different query builder but the same response type.
        var queryString = QuoteRequests.GetRecentOtherQuotes(quotesNeedsUpdates);
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { skip }};

        return await graphQLHttpClient.SendQueryAsync<AllRecentQuoteResponse>(request);
    }

    public async Task<GraphQLResponse<AddressLookupResponse>> GetAddressesByPostcode(string subscriptionKey, string? bearerToken, string postcode)
    {
        var queryString = QuoteRequests.AddressLookup;
        // The postcode is sent exactly as given, with no trimming or format check here.
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString, Variables = new { postcode } };

        return await graphQLHttpClient.SendQueryAsync<AddressLookupResponse>(request);
    }

    public async Task<GraphQLResponse<UserProfileLookupResponse>> GetUserProfile(string subscriptionKey, string bearerToken)
    {
        var queryString = UserRequest.UserLookup;
        // No variables are set, so the query text goes out without any per-call input beyond the
        // headers.
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, bearerToken, appVersion) { Query = queryString };

        return await graphQLHttpClient.SendQueryAsync<UserProfileLookupResponse>(request);
    }

    public async Task<GraphQLResponse<VehicleTaxAndMotResponse>> GetVehicleTaxAndMotInformation(string subscriptionKey, string regNumber)
    {
        var queryString = VehicleDetailsRequests.VehicleTaxAndMotRequest;
        // Passes null for the token, so this request carries only the subscription key and version
        // headers.
        var request = new AuthorisedGraphQLHttpRequest(subscriptionKey, null, appVersion) { Query = queryString, Variables = new { regNumber } };

        return await graphQLHttpClient.SendQueryAsync<VehicleTaxAndMotResponse>(request);
    }

    public void Dispose()
    {
        // Disposes the GraphQL client built in the constructor, the only disposable field.
        graphQLHttpClient.Dispose();
    }
    
}
