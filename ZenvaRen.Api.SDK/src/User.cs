/*
 * Holds the response types and query text for the `me` lookup. The query's `me` field deserializes
 * into `UserProfileLookupResponse.Me`.
 */
using GraphQL;
using Newtonsoft.Json;


using Refit;
using GraphQL.Client;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Api.SDK;

namespace ZenvaRen.Api.SDK
{
	namespace MobileBFF.User
	{
		public class UserProfile
		{
			public string DisplayName { get; set; }
			public string Email { get; set; }
		}

		public class UserProfileLookupResponse
		{
			public UserProfile Me { get; set; }
		}

		public class UserRequest
		{
			/// <summary>
			/// The named operation `Me` selects only `displayName` and `email`, the two fields that
			/// `UserProfile` holds.
			/// </summary>
			public static string UserLookup =>
				@"
            query Me {
                me {
                    displayName
                    email
                }
            }
            ";
		}
	}
}
