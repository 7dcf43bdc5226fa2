/*
 * Defines the JSON shapes returned by a rewards GraphQL API, along with the query text that
 * requests them. Each `*ResponseType` class wraps a single property named after a root field
 * (account, claim, gift, gifts, claimCode, claimLink), so the deserialized data object maps
 * straight onto it. `RewardRequests` builds its queries from shared fragments. Settings and images
 * are nested inside the claim fragment, and the claim fragment is used both for a claim and for
 * its bonus. The selected field names match the property names of `Settings`, `Images`,
 * `RewardClaim` and `RewardCode`.
 */
using GraphQL;
using GraphQL.Client.Abstractions.Websocket;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace ZenvaRen.Api.SDK.MobileBFF.Rewards
{
    /// <summary>
    /// Wraps the `account` root field that `GetAccountInformationQuery` selects.
    /// </summary>
    public class AccountResponseType
    {
        public RewardAccount Account { get; set; }
    }

    /// <summary>
    /// Matches the `claimCode` selection in `GetClaimCode`, including the nested `codes` list.
    /// </summary>
    public class ClaimCode
    {
        public RewardCode[] Codes { get; set; }
        public int Id { get; set; }
        public Images Images { get; set; }
        public string Name { get; set; }
        public Settings Settings { get; set; }
        public string Source { get; set; }
        public string Uid { get; set; }
        public bool Warning { get; set; }

        /// <summary>
        /// Returns the first code, or null when `Codes` is empty. `Codes` itself must not be null,
        /// because `FirstOrDefault` throws on a null source.
        /// </summary>
        public RewardCode? GetNullableCodeValue()
        {
            return Codes.FirstOrDefault();
        }
    }

    public class ClaimCodeRequest
    {
        /// <summary>
        /// An Id for a claim as presented in the Rewards API
        /// </summary>
        public int ClaimId { get; set; }
        /// <summary>
        /// A date to query (most likely todays)
        /// </summary>
        public DateTime ClaimDate { get; set; }
    }

    /// <summary>
    /// The property is nullable because a `claimCode` lookup may return no claim.
    /// </summary>
    public class ClaimCodeResponseType
    {
        public ClaimCode? ClaimCode { get; set; }
    }

    public class ClaimLink
    {
        public string Link { get; set; }
    }

    public class ClaimLinkResponseType
    {
        public ClaimLink? ClaimLink { get; set; }
    }

    /// <summary>
    /// Wraps the `claim` root field of `GetClaimById`, including its nested bonus.
    /// </summary>
    public class ClaimResponseType
    {
        public RewardClaim Claim { get; set; }
    }

    public class Gift
    {
        public Images Images { get; set; }
        public string Name { get; set; }
        public Settings Settings { get; set; }
        public string ShortName { get; set; }
        public string ShortDescription { get; set; }
        public string Uid { get; set; }
    }

    public class GiftResponseType
    {
        public Gift Gift { get; set; }
    }

    public class GiftsResponseType
    {
        public Gift[] Gifts { get; set; }
    }
    public class Images
    {
        public string Main { get; set; }
        public string Logo { get; set; }
    }

    public class QuoteStatusRewardsAndGiftsResponse
    {
        public RewardAccount Account { get; set; }
        public Gift[] Gifts { get; set; }
        public bool HasCurrentValidQuote { get; set; }
        public bool HasPreviousValidQuote { get; set; }
        public string RewardsLink { get; set; }
    }

    /// <summary>
    /// With no parameterless constructor, Json.NET builds this type through the constructor and
    /// binds the JSON `claims` value to the `claims` parameter by name.
    /// </summary>
    public class RewardAccount
    {
        public RewardClaim[] Claims { get; set; }

        public RewardAccount(RewardClaim[] claims)
        {
            Claims = claims;
        }
    }

    /// <summary>
    /// Has the same fields as `RewardClaimBonus` plus `Bonus`. Because the bonus type has no
    /// `Bonus` of its own, nesting stops after one level, matching the single `bonus { ... }` block
    /// in the queries.
    /// </summary>
    public class RewardClaim : IRewardClaim
    {
        public RewardClaimBonus Bonus { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public string Uid { get; set; }
        public string Source { get; set; }
        public DateTime Created { get; set; }
        public string ShortDescription { get; set; }
        public string ShortName { get; set; }
        public string ShortName2 { get; set; }
        public DateTime? Expires { get; set; }
        public DateTime? OrderCompletedAt { get; set; }
        public string Status { get; set; }
        public string StatusLabel { get; set; }
        public string StatusTooltip { get; set; }
        public string StatusTooltipLink { get; set; }
        public string StatusIconLink { get; set; }
        public string PolicyType { get; set; }
        public string RegNumber { get; set; }
        public string Postcode { get; set; }
        public Settings Settings { get; set; }
        public Images Images { get; set; }
    }

    public class RewardClaimBonus : IRewardClaim
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Uid { get; set; }
        public string Source { get; set; }
        public DateTime Created { get; set; }
        public string ShortDescription { get; set; }
        public string ShortName { get; set; }
        public string ShortName2 { get; set; }
        public DateTime? Expires { get; set; }
        public DateTime? OrderCompletedAt { get; set; }
        public string Status { get; set; }
        public string StatusLabel { get; set; }
        public string StatusTooltip { get; set; }
        public string StatusTooltipLink { get; set; }
        public string StatusIconLink { get; set; }
        public string PolicyType { get; set; }
        public string RegNumber { get; set; }
        public string Postcode { get; set; }
        public Settings Settings { get; set; }
        public Images Images { get; set; }
    }

    /// <summary>
    /// Holds one entry of the `codes` list selected in `GetClaimCode`.
    /// </summary>
    public class RewardCode
    {
        public DateTime? ClaimedAt { get; set; }
        public DateTime Expires { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string QrCode { get; set; }
        public DateTime Starts { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }

    public class RewardFraud
    {
        public string Status { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Each member is an expression-bodied property, so the query string is rebuilt from its
    /// fragments on every access.
    /// </summary>
    public static class RewardRequests
    {
        /// <summary>
        /// Lists the fields of `Settings`, in lower camel case, for use inside other selections.
        /// </summary>
        private static string SettingsFragment =>
        @"settings {
                nearestLocationsLink
                redemptionType
                showDisclaimer
                showNearestLocation
                showQr
            }";
        private static string ImagesFragment =>
        @"images {
                logo
                main
            }";
        /// <summary>
        /// Contains no braces of its own, so it can be spliced into a selection set. Both
        /// `GetClaimById` and `GetAccountInformationQuery` insert it twice: once for the claim
        /// itself and once inside `bonus`.
        /// </summary>
        private static string ClaimFragment =>
        $@"created
              expires
              id
              {ImagesFragment}
              name
              orderCompletedAt
              policyType
              postcode
              regNumber
              {SettingsFragment}
              shortDescription
              shortName
              shortName2
              source
              status
              statusLabel
              statusTooltip
              statusTooltipLink
              statusIconLink
              uid
            ";

        /// <summary>
        /// In this interpolated verbatim string, doubled braces produce the literal GraphQL braces,
        /// while single braces splice in the fragments. The `$claimId` variable must be supplied as
        /// a non-null Int.
        /// </summary>
        public static string GetClaimById =>
        $@"
			query($claimId: Int!) {{
				claim(claimId: $claimId) {{
					bonus {{
						{ClaimFragment}
					}}
					{ClaimFragment}
				}}
			}}
			";
        /// <summary>
        /// This is a plain verbatim string, so its single braces are literal. The query takes no
        /// variables.
        /// </summary>
        public static string GetClaimLink =>
        @"
			{
				claimLink {
					link
				}
			}
			";
        /// <summary>
        /// The caller's `$uid` variable is passed to the `gift` field as its `key` argument.
        /// </summary>
        public static string GetGiftByUid =>
        $@"
			query($uid: String!) {{
				gift(key: $uid) {{
					{ImagesFragment}
					name
					{SettingsFragment}
					shortName
					shortDescription
					uid
				}}
			}}
			";
        /// <summary>
        /// Needs two variables, `claimId` and `date`. The date is sent to the field as
        /// `claimCodeDate`.
        /// </summary>
        public static string GetClaimCode =>
        $@"
			query($claimId: Int!, $date: DateTime!) {{
				claimCode(claimCodeDate: $date, claimId: $claimId) {{
					codes {{
						claimedAt
						expires
						expiryDate
						qrCode
						starts
						type
						value
					}}
					id
					{ImagesFragment}
					name
					{SettingsFragment}
					source
					uid
					warning
				}}
			}}
			";

        /// <summary>
        /// Combines three root selections into one anonymous query. The results come back in a
        /// single response whose fields line up with `QuoteStatusRewardsAndGiftsResponse`.
        /// </summary>
        public static string GetQuoteStatusRewardsAndGifts
        {
            get
            {
                return
            $@"
            {{
                {GetGiftsQuery}
                {GetAccountInformationQuery}
                {GetQuoteStatusQuery}
            }}
            ";
            }
        }

        /// <summary>
        /// Uses the same field set as `GetGiftByUid`, so every `Gift` is filled the same way
        /// whether it is fetched singly or as a list.
        /// </summary>
        private static string GetGiftsQuery =>
        $@"gifts {{
                {ImagesFragment}
                name
                {SettingsFragment}
                shortName
                shortDescription
                uid
            }}";
        private static string GetAccountInformationQuery =>
        $@"account {{
                claims {{
                    bonus {{
                        {ClaimFragment}
                    }}
                    {ClaimFragment}
                }}
                link
            }}";
        /// <summary>
        /// The doubled quotes in this verbatim string produce the GraphQL string literal `"claim"`
        /// as the `actionType` argument.
        /// </summary>
        private static string GetQuoteStatusQuery =>
        @"hasCurrentValidQuote
              hasPreviousValidQuote
              rewardsLink(actionType: ""claim"")";
    }

    /// <summary>
    /// Json.NET fills these properties from the `settings` selection.
    /// </summary>
    public class Settings
    {
        public string RedemptionType { get; set; }
        public bool ShowNearestLocation { get; set; }
        public string NearestLocationsLink { get; set; }
        public bool ShowQr { get; set; }
        public bool ShowDisclaimer { get; set; }
    }
}
