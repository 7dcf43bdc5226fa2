/*
 * Declares the MobileBFF client surface: reads for rewards, claims, gifts, quotes by product,
 * address lookup, user profile and vehicle tax and MOT data. Each call returns an observable of an
 * ApiResponse that pairs the typed payload with ApiMultiErrorResponse, so a caller handles success
 * and error bodies through one result type. The interface extends IDisposable, so whoever holds an
 * instance must dispose it when done.
 */
using System;
using System.Reactive;
using ZenvaRen.Api.SDK.Common;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Api.SDK.MobileBFF.User;
using ZenvaRen.Api.SDK.MobileBFF.VehicleDetails;

namespace ZenvaRen.Api.SDK.MobileBFF
{
    public interface IMobileBFFService : IDisposable
    {
        IObservable<ApiResponse<QuoteStatusRewardsAndGiftsResponse, ApiMultiErrorResponse>> GetAccountStatusRewardsAndGifts();
        IObservable<ApiResponse<ClaimResponseType, ApiMultiErrorResponse>> GetClaimById(int claimId);
        IObservable<ApiResponse<ClaimLinkResponseType, ApiMultiErrorResponse>> GetClaimLink();
        IObservable<ApiResponse<GiftResponseType, ApiMultiErrorResponse>> GetGiftById(string giftId);
        IObservable<ApiResponse<ClaimCodeResponseType, ApiMultiErrorResponse>> GetClaimCode(int claimId, DateTime date);
        IObservable<ApiResponse<MotorMultiQuoteResponse, ApiMultiErrorResponse>> GetMotorQuotes(int skip);
        IObservable<ApiResponse<MotorSingleQuoteResponse, ApiMultiErrorResponse>> GetMotorQuoteById(string activityIdentifier);
        /// <summary>
        /// Van, travel, pet and motorbike lists page by a string after value, while motor, home and
        /// the recent lists page by an integer skip, so paging code cannot be shared across the two
        /// families.
        /// </summary>
        IObservable<ApiResponse<VanMultiQuoteResponse, ApiMultiErrorResponse>> GetVanQuotes(string after);
        IObservable<ApiResponse<HomeMultiQuoteResponse, ApiMultiErrorResponse>> GetHomeQuotes(int skip);
        IObservable<ApiResponse<HomeSingleQuoteResponse, ApiMultiErrorResponse>> GetHomeQuoteById(string activityIdentifier);
        IObservable<ApiResponse<TravelMultiQuoteResponse, ApiMultiErrorResponse>> GetTravelQuotes(string after);
        IObservable<ApiResponse<PetMultiQuoteResponse, ApiMultiErrorResponse>> GetPetQuotes(string after);
        IObservable<ApiResponse<MotorbikeMultiQuoteResponse, ApiMultiErrorResponse>> GetMotorbikeQuotes(string after);
        /// <summary>
        /// The vehicle and other recent-quote calls share AllRecentQuoteResponse and the same
        /// parameters, and differ only in which call is made.
        /// </summary>
        IObservable<ApiResponse<AllRecentQuoteResponse, ApiMultiErrorResponse>> GetRecentVehicleQuotes(int skip, QuotesNeedsUpdates quotesNeedsUpdates);
        IObservable<ApiResponse<AllRecentQuoteResponse, ApiMultiErrorResponse>> GetRecentOtherQuotes(int skip, QuotesNeedsUpdates quotesNeedsUpdates);
        IObservable<ApiResponse<AddressLookupResponse, ApiMultiErrorResponse>> GetAddressesByPostcode(string postcode);
        IObservable<ApiResponse<UserProfileLookupResponse, ApiMultiErrorResponse>> GetUserProfile();
        IObservable<ApiResponse<VehicleTaxAndMotResponse, ApiMultiErrorResponse>> GetVehicleTaxAndMotInformation(string regNumber);
    }
}
