/*
 * Wraps the quick-quote and home quick-quote API clients, turning each task-based call into an
 * observable that emits one ApiResponse holding either a payload or an ApiErrorResponse. Every
 * request sends the subscription key given at construction. A quote submission yields an instance
 * id, read from the Location header, which is then passed to the matching status method to poll
 * for the result. Exceptions are caught and converted with
 * ExceptionContentsAsApiErrorResponseAsync, so a failed call emits an error object instead of
 * faulting the stream, unless that conversion itself fails.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Reactive.Linq;
using ZenvaRen.Api.SDK.Common;
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Api.SDK.VehicleDetails;
using Newtonsoft.Json;
using Refit;
using System.Reactive.Threading.Tasks;
using System.Linq;

namespace ZenvaRen.Api.SDK.QuickQuote
{
	public class QuickQuoteApiService : IQuickQuoteService
	{
		private readonly IQuickQuoteApi quickQuoteApi;
		private readonly IHomeQuickQuoteApi homeQuickQuoteApi;

		/// <summary>
		/// Sent as the first argument of every API call; fixed for the life of the instance.
		/// </summary>
		private readonly string subscriptionKey;

		/// <summary>
		/// Each factory's Create is called once, here, and the resulting clients are reused for all
		/// calls.
		/// </summary>
		public QuickQuoteApiService(string subscriptionKey, 
			IFactory<IQuickQuoteApi> restServiceFactory, 
			IFactory<IHomeQuickQuoteApi> homeRestServiceFactory) : this(subscriptionKey, restServiceFactory.Create(), homeRestServiceFactory.Create())
		{

		}

		public QuickQuoteApiService(string subscriptionKey, IQuickQuoteApi quickQuoteApi, IHomeQuickQuoteApi homeQuickQuoteApi)
		{
			this.subscriptionKey = subscriptionKey;

			this.quickQuoteApi = quickQuoteApi;
			this.homeQuickQuoteApi = homeQuickQuoteApi;
		}

		public IObservable<ApiResponse<QuoteRequestResponse, ApiErrorResponse>> GetQuote(
			QuickQuoteApiRequest request)
		{
			return quickQuoteApi.GetQuote(subscriptionKey, request)
				.ToObservable()
				.Select(requestResponse =>
				{
					ApiErrorResponse responseError = null;
					string message = string.Empty;

					// The instance id is the last path segment of the Location header: a Location
					// ending in "/status/abc123" gives "abc123". No Location header gives null.
					var instanceId = requestResponse.Headers.Location?.Segments?.LastOrDefault();

					// Without an instance id the submission is treated as failed. The error body
					// comes from the response content or, if that is null, from the ApiException
					// content. If both are null, DeserializeObject throws and the Catch below
					// handles it.
					if (instanceId == null)
					{
						responseError = requestResponse.Content != null ? JsonConvert.DeserializeObject<ApiErrorResponse>(requestResponse.Content) : JsonConvert.DeserializeObject<ApiErrorResponse>((requestResponse.Error as ApiException)?.Content);
					}
					else
					{
						// On success the raw body is passed through unparsed.
						message = requestResponse.Content;
					}

					// Response is set even on failure, with an empty Message and a null
					// InstanceId, so callers must check Error rather than Response.
					return new ApiResponse<QuoteRequestResponse, ApiErrorResponse>()
					{
						Response = new QuoteRequestResponse()
						{
							Message = message,
							InstanceId = instanceId
						},
						Error = responseError
					};
				}).Catch<ApiResponse<QuoteRequestResponse, ApiErrorResponse>, Exception>((exception) =>
				{
					return exception
					.ExceptionContentsAsApiErrorResponseAsync()
					.ToObservable()
					.Select(err =>
					{
						return new ApiResponse<QuoteRequestResponse, ApiErrorResponse>()
						{
							Error = err
						};
					});
				});
		}

		/// <summary>
		/// Polls a submission using the InstanceId returned by GetQuote.
		/// </summary>
		public IObservable<ApiResponse<QuickQuoteApiResponse, ApiErrorResponse>> GetQuoteRequestStatus(
			string instanceId)
		{
			return quickQuoteApi.GetQuoteRequestStatus(subscriptionKey, instanceId)
				.ToObservable()
				.Select(response =>
				{
					return new ApiResponse<QuickQuoteApiResponse, ApiErrorResponse>()
					{
						Response = response
					};
				}).Catch<ApiResponse<QuickQuoteApiResponse, ApiErrorResponse>, Exception>((exception) =>
				{
					// A body containing "Your submission is being processed" does not deserialize
					// into the response type. That failure can surface directly or wrapped as the
					// inner exception; because && binds tighter than ||, either case matches.
					if (exception is JsonSerializationException && exception.Message.Contains("Your submission is being processed")
						|| exception?.InnerException is JsonSerializationException 
						&& exception.InnerException.Message.Contains("Your submission is being processed"))
					{
						// Both Response and Error are null here, which marks the quote as still
						// pending. The caller is expected to poll again.
						return Observable.Return(new ApiResponse<QuickQuoteApiResponse, ApiErrorResponse>());
					}

					return exception
					.ExceptionContentsAsApiErrorResponseAsync()
					.ToObservable()
					.Select(err =>
					{
						return new ApiResponse<QuickQuoteApiResponse, ApiErrorResponse>()
						{
							Error = err
						};
					});
				});
		}

		/// <summary>
		/// Follows the same flow as GetQuote, except that Message holds the CheckStatusUrl parsed
		/// from the body.
		/// </summary>
		public IObservable<ApiResponse<QuoteRequestResponse, ApiErrorResponse>> GetHomeQuote(
			HomeQuickQuoteApiRequest request)
		{
			return homeQuickQuoteApi.GetQuote(subscriptionKey, request)
				.ToObservable()
				.Select((requestResponse) =>
				{
					ApiErrorResponse responseError = null;
					string message = string.Empty;

					var instanceId = requestResponse.Headers.Location?.Segments?.LastOrDefault();

					if (instanceId == null)
					{
						responseError = requestResponse.Content != null ? JsonConvert.DeserializeObject<ApiErrorResponse>(requestResponse.Content) : JsonConvert.DeserializeObject<ApiErrorResponse>((requestResponse.Error as ApiException)?.Content);
					}
					else
					{
						// A null or non-matching body makes this throw, and the Catch turns that
						// into an Error.
						message = JsonConvert.DeserializeObject<HomeQuoteRequestResponse>(requestResponse.Content).CheckStatusUrl;
					}

					return new ApiResponse<QuoteRequestResponse, ApiErrorResponse>()
					{
						Response = new QuoteRequestResponse()
						{
							Message = message,
							InstanceId = instanceId
						},
						Error = responseError
					};
				}).Catch<ApiResponse<QuoteRequestResponse, ApiErrorResponse>, Exception>((exception) =>
				{
					return exception
					.ExceptionContentsAsApiErrorResponseAsync()
					.ToObservable()
					.Select(err =>
					{
						return new ApiResponse<QuoteRequestResponse, ApiErrorResponse>()
						{
							Error = err
						};
					});
				});
		}

		/// <summary>
		/// Receives the raw HTTP response and decides on its status code rather than relying on
		/// typed deserialization.
		/// </summary>
		public IObservable<ApiResponse<HomeQuickQuoteApiResponse, ApiErrorResponse>> GetHomeQuoteRequestStatus(
			string instanceId)
		{
			return homeQuickQuoteApi.GetQuoteRequestStatus(subscriptionKey, instanceId)
				.ToObservable()
				.Select(response =>
				{
					HomeQuickQuoteApiResponse result = null;
					ApiErrorResponse err = null;

					// 202 Accepted means the quote is still processing. As in
					// GetQuoteRequestStatus, an empty response signals that the caller should keep
					// polling.
					if (response.StatusCode == HttpStatusCode.Accepted)
					{
						return new ApiResponse<HomeQuickQuoteApiResponse, ApiErrorResponse>();
					}

					// On a 2xx status the body is the result unless Error is set, in which case
					// the ApiException content is read as the error.
					if (response.IsSuccessStatusCode)
					{
						if (response?.Error == null)
						{
							result = JsonConvert.DeserializeObject<HomeQuickQuoteApiResponse>(response.Content);
						}
						else
						{
							err = JsonConvert.DeserializeObject<ApiErrorResponse>((response?.Error as ApiException)?.Content);
						}
					}
					else
					{
						// On a non-success status the same body is deserialized both as a result
						// and as an error. With no body, the error comes from the ApiException, or
						// is "Unknown Error" when Error is also null.
						result = response?.Content == null ? null : JsonConvert.DeserializeObject<HomeQuickQuoteApiResponse>(response.Content);
						err = response?.Content == null ? (response?.Error == null ? new ApiErrorResponse
						{
							Error = "Unknown Error"
						} : JsonConvert.DeserializeObject<ApiErrorResponse>((response?.Error as ApiException)?.Content)) : JsonConvert.DeserializeObject<ApiErrorResponse>(response?.Content);
					}

					return new ApiResponse<HomeQuickQuoteApiResponse, ApiErrorResponse>()
					{
						Response = result,
						Error = err
					};
				}).Catch<ApiResponse<HomeQuickQuoteApiResponse, ApiErrorResponse>, Exception>((exception) =>
				{
					return exception
					.ExceptionContentsAsApiErrorResponseAsync()
					.ToObservable()
					.Select(err =>
					{
						return new ApiResponse<HomeQuickQuoteApiResponse, ApiErrorResponse>()
						{
							Error = err
						};
					});
				});
		}

		/// <summary>
		/// Plain wrapper: a successful reply becomes Response, and any exception becomes Error.
		/// </summary>
		public IObservable<ApiResponse<IndicativePriceApiResponse, ApiErrorResponse>> GetIndicativePrice(
			IndicativePriceApiRequest request)
		{
			return quickQuoteApi.GetIndicativePrice(subscriptionKey, request)
				.ToObservable()
				.Select(response =>
				{
					return new ApiResponse<IndicativePriceApiResponse, ApiErrorResponse>()
					{
						Response = response
					};
				}).Catch<ApiResponse<IndicativePriceApiResponse, ApiErrorResponse>, Exception>((exception) =>
				{
					return exception
					.ExceptionContentsAsApiErrorResponseAsync()
					.ToObservable()
					.Select(err =>
					{
						return new ApiResponse<IndicativePriceApiResponse, ApiErrorResponse>()
						{
							Error = err
						};
					});
				});
		}

		/// <summary>
		/// Same pattern as GetIndicativePrice, keyed by registration number.
		/// </summary>
		public IObservable<ApiResponse<VehicleValueApiResponse, ApiErrorResponse>> GetVehicleValue(
			string registrationNumber)
		{
			return quickQuoteApi.GetVehicleValue(subscriptionKey, registrationNumber)
				.ToObservable()
				.Select(response =>
				{
					return new ApiResponse<VehicleValueApiResponse, ApiErrorResponse>()
					{
						Response = response
					};
				}).Catch<ApiResponse<VehicleValueApiResponse, ApiErrorResponse>, Exception>((exception) =>
				{
					return exception
					.ExceptionContentsAsApiErrorResponseAsync()
					.ToObservable()
					.Select(err =>
					{
						return new ApiResponse<VehicleValueApiResponse, ApiErrorResponse>()
						{
							Error = err
						};
					});
				});
		}
	}
}
