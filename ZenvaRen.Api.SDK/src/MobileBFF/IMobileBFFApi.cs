/*
 * Declares the GraphQL operations of the mobile backend-for-frontend, each returning a task of a
 * GraphQLResponse typed to its result. Every call except the vehicle tax and MOT lookup takes a
 * subscription key and a bearer token. Paging differs by operation: motor, home and recent-quote
 * lists take an integer skip offset, while van, travel, pet and motorbike lists take an "after"
 * cursor string. The interface extends IDisposable, so whoever holds an implementation should
 * dispose it when finished.
 */
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Api.SDK.MobileBFF.User;
using ZenvaRen.Api.SDK.MobileBFF.VehicleDetails;
using GraphQL;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZenvaRen.Api.SDK.MobileBFF
{
    public interface IMobileBFFApi : IDisposable
    {
        Task<GraphQLResponse<QuoteStatusRewardsAndGiftsResponse>> GetAccountStatusRewardsAndGifts(string subscriptionKey, string bearerToken);
        Task<GraphQLResponse<ClaimResponseType>> GetClaimById(string subscriptionKey, string bearerToken, int claimId);
        /// <summary>
        /// Takes no claim ID, only the subscription key and bearer token.
        /// </summary>
        Task<GraphQLResponse<ClaimLinkResponseType>> GetClaimLink(string subscriptionKey, string bearerToken);
        Task<GraphQLResponse<GiftResponseType>> GetGiftByUid(string subscriptionKey, string bearerToken, string giftUid);
        /// <summary>
        /// Takes a date as well as the claim ID, unlike GetClaimById, which takes only the ID.
        /// </summary>
        Task<GraphQLResponse<ClaimCodeResponseType>> GetClaimCode(string subscriptionKey, string bearerToken, int claimId, DateTime date);
        Task<GraphQLResponse<MotorMultiQuoteResponse>> GetMotorQuotes(string subscriptionKey, string bearerToken, int skip);
        /// <summary>
        /// Single-quote lookups take an activity identifier string rather than a numeric ID.
        /// </summary>
        Task<GraphQLResponse<MotorSingleQuoteResponse>> GetMotorQuoteById(string subscriptionKey, string bearerToken, string activityIdentifier);
        Task<GraphQLResponse<VanMultiQuoteResponse>> GetVanQuotes(string subscriptionKey, string bearerToken, string after);
        Task<GraphQLResponse<HomeMultiQuoteResponse>> GetHomeQuotes(string subscriptionKey, string bearerToken, int skip);
        Task<GraphQLResponse<HomeSingleQuoteResponse>> GetHomeQuoteById(string subscriptionKey, string bearerToken, string activityIdentifier);
        Task<GraphQLResponse<TravelMultiQuoteResponse>> GetTravelQuotes(string subscriptionKey, string bearerToken, string after);
        Task<GraphQLResponse<PetMultiQuoteResponse>> GetPetQuotes(string subscriptionKey, string bearerToken, string after);
        Task<GraphQLResponse<MotorbikeMultiQuoteResponse>> GetMotorbikeQuotes(string subscriptionKey, string bearerToken, string after);
        /// <summary>
        /// The vehicle and other recent-quote calls have the same parameters and both return
        /// AllRecentQuoteResponse; quotesNeedsUpdates is sent along with the skip offset.
        /// </summary>
        Task<GraphQLResponse<AllRecentQuoteResponse>> GetRecentVehicleQuotes(string subscriptionKey, string bearerToken, int skip, QuotesNeedsUpdates quotesNeedsUpdates);
        Task<GraphQLResponse<AllRecentQuoteResponse>> GetRecentOtherQuotes(string subscriptionKey, string bearerToken, int skip, QuotesNeedsUpdates quotesNeedsUpdates);
        Task<GraphQLResponse<AddressLookupResponse>> GetAddressesByPostcode(string subscriptionKey, string bearerToken, string postcode);
        Task<GraphQLResponse<UserProfileLookupResponse>> GetUserProfile(string subscriptionKey, string bearerToken);
        Task<GraphQLResponse<VehicleTaxAndMotResponse>> GetVehicleTaxAndMotInformation(string subscriptionKey, string regNumber);
    }
}
