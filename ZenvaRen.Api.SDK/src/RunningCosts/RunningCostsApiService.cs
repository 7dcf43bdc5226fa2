/*
 * Runs a two-step running cost lookup over a Refit client and wraps each outcome in an ApiResponse
 * observable. GetRunningCosts starts the job and, on success, takes the instance id and the wait
 * from the response headers. That id is then passed to GetRunningCostsRequestStatus, which yields
 * an empty ApiResponse while the job is still running. Every call sends the subscription key given
 * at construction. HTTP failures, error bodies and thrown exceptions all end up as an
 * ApiMultiErrorResponse in Error, not as an error signal on the observable.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using ZenvaRen.Api.SDK.Common;
using Newtonsoft.Json;
using Refit;

namespace ZenvaRen.Api.SDK.RunningCosts
{
    public class RunningCostsApiService : IRunningCostsService
    {
        /// <summary>
        /// Seconds to wait before polling when the response carries no Retry-After delta.
        /// </summary>
        private const int FallbackRetryAfter = 6;

        private readonly IRunningCostsApi runningCostsApi;
        private readonly string subscriptionKey;

        /// <summary>
        /// The factory builds the Refit client once, and every later call reuses it.
        /// </summary>
        public RunningCostsApiService(string subscriptionKey, IFactory<IRunningCostsApi> restServiceFactory)
            : this(subscriptionKey, restServiceFactory.Create())
        { }

        public RunningCostsApiService(string subscriptionKey, IRunningCostsApi runningCostsApi)
        {
            this.subscriptionKey = subscriptionKey;
            this.runningCostsApi = runningCostsApi;
        }

        public IObservable<ApiResponse<RunningCostsApiRequestResponse, ApiMultiErrorResponse>> GetRunningCosts(RunningCostsApiRequest runningCostsApiRequest)
        {
            // ToObservable turns the task into a single-value observable. Select maps the HTTP
            // response, and the trailing Catch turns any exception, including one thrown while
            // parsing, into an Error result, so subscribers get a value instead of OnError.
            return runningCostsApi.GetRunningCosts(
                    subscriptionKey,
                    runningCostsApiRequest.Registration,
                    runningCostsApiRequest.AnnualMileage)
                .ToObservable()
                .Select(apiResponse =>
                {
                    ApiMultiErrorResponse? error = null;
                    RunningCostsApiRequestResponse? response = null;
                    if (apiResponse.IsSuccessStatusCode)
                    {
                        // The id is the text after the last slash: a Location of /jobs/abc123
                        // gives abc123. A Location with no slash gives the whole string
                        // (LastIndexOf returns -1, plus 1 is 0), and a missing Location leaves the
                        // id null.
                        var instanceId = apiResponse?.Headers?.Location?.OriginalString
                                ?.Substring(
                                    apiResponse.Headers.Location.OriginalString.LastIndexOf('/') + 1);

                        // A Retry-After delta of 10.7 seconds becomes 10, because the int cast
                        // truncates. A Retry-After sent as a date has no Delta, so it falls back
                        // to 6, the same as a missing header.
                        var retryAfter = (int?)apiResponse?.Headers?.RetryAfter
                                ?.Delta?.TotalSeconds ?? FallbackRetryAfter;

                        // A success response without a Location header yields neither a Response
                        // nor an Error.
                        response = instanceId == null ? null :
                            new RunningCostsApiRequestResponse
                            {
                                InstanceId = instanceId,
                                RetryAfter = retryAfter
                            };
                    }
                    else
                    {
                        // Prefers the response body. With no body, it parses the content of the
                        // error when that error is an ApiException. Only when both are missing
                        // does it report Unknown Error.
                        error = apiResponse?.Content == null
                            ? apiResponse?.Error == null
                                ? new ApiMultiErrorResponse
                                {
                                    ExceptionMessage = "Unknown Error",
                                }
                                : JsonConvert.DeserializeObject<ApiMultiErrorResponse>((apiResponse?.Error as ApiException)?.Content)
                            : JsonConvert.DeserializeObject<ApiMultiErrorResponse>(apiResponse?.Content);
                    }

                    return new ApiResponse<RunningCostsApiRequestResponse, ApiMultiErrorResponse>
                    {
                        Response = response,
                        Error = error
                    };
                })
                .Catch<ApiResponse<RunningCostsApiRequestResponse, ApiMultiErrorResponse>, Exception>(
                    // Catch general exceptions...
                    exception => Observable.Return(new ApiResponse<RunningCostsApiRequestResponse, ApiMultiErrorResponse>
                    {
                        Error = exception.ExceptionContentsAsMultiApiErrorResponse()
                    })
                );
        }

        /// <summary>
        /// Checks on a job, using the instance id that GetRunningCosts returned.
        /// </summary>
        public IObservable<ApiResponse<RunningCostsApiResult, ApiMultiErrorResponse>> GetRunningCostsRequestStatus(string instanceId)
        {
            return runningCostsApi.GetRunningCostsRequestStatus(subscriptionKey, instanceId)
                .ToObservable()
                .Select(requestResponse =>
                {
                    RunningCostsApiResult? valueResponse = null;
                    ApiMultiErrorResponse? errorResponse = null;

                    // 202 Accepted means the job is still running. The result then has neither
                    // Response nor Error, which lets callers tell it apart from both a finished
                    // result and a failure.
                    if(requestResponse.StatusCode == HttpStatusCode.Accepted)
                    {
                        return new ApiResponse<RunningCostsApiResult, ApiMultiErrorResponse>();
                    }

                    if (requestResponse.IsSuccessStatusCode)
                    {
                        // Null values in the body are skipped rather than assigned, so those
                        // properties keep their defaults.
                        valueResponse = JsonConvert.DeserializeObject<RunningCostsApiResult>(requestResponse.Content, new JsonSerializerSettings
                        {
                            NullValueHandling = NullValueHandling.Ignore,
                        });

                        // A 2xx body with Success set to false is re-read from the same content as
                        // an ApiMultiErrorResponse. The value is then dropped, so only Error is
                        // set.
                        if (!valueResponse.Success)
                        {
                            errorResponse = JsonConvert.DeserializeObject<ApiMultiErrorResponse>(requestResponse?.Content);
                            valueResponse = null;
                        }
                    }
                    else
                    {
                        // Uses the same order as the start call: response body first, then the
                        // ApiException content, then Unknown Error.
                        errorResponse = requestResponse?.Content == null
                            ? requestResponse?.Error == null
                                ? new ApiMultiErrorResponse
                                {
                                    ExceptionMessage = "Unknown Error",
                                }
                                : JsonConvert.DeserializeObject<ApiMultiErrorResponse>((requestResponse?.Error as ApiException)?.Content)
                            : JsonConvert.DeserializeObject<ApiMultiErrorResponse>(requestResponse?.Content);
                    }

                    return new ApiResponse<RunningCostsApiResult, ApiMultiErrorResponse>
                    {
                        Response = valueResponse,
                        Error = errorResponse
                    };
                })
                .Catch<ApiResponse<RunningCostsApiResult, ApiMultiErrorResponse>, Exception>(
                    // Catch general exceptions...
                    exception => Observable.Return(new ApiResponse<RunningCostsApiResult, ApiMultiErrorResponse>
                    {
                        Error = exception.ExceptionContentsAsMultiApiErrorResponse()
                    })
                );
        }
    }
}
