/*
 * Holds a list of API errors from one response plus any exception, and answers questions by
 * scanning the list for marker text in Error or Code, or by searching the stored exception message
 * for authentication. Every check returns false when the object is null. The marker checks also
 * return false when Errors is null, as it is for objects built by
 * ExceptionContentsAsMultiApiErrorResponse.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenvaRen.Api.SDK.Common
{
    public class ApiMultiErrorResponse
    {
        [JsonProperty(PropertyName = "Errors")]
        public List<ApiErrorResponse> Errors { get; set; }

        [JsonIgnore]
        public Exception Exception { get; set; }

        [JsonIgnore]
        public string ExceptionMessage { get; set; }
    }

    public static class ApiMultiErrorResponseExtensions
    {
        public static bool HasThrownException(this ApiMultiErrorResponse multiErrorResponse)
        {
            if (multiErrorResponse is null) return false;

            // An attached exception decides the answer before the list is examined, so wrapped
            // exceptions always count as thrown.
            if (multiErrorResponse.Exception is not null) return true;

            if (multiErrorResponse.Errors is not null)
            {
                return multiErrorResponse.Errors.Any(error =>
                    (error.Error ?? String.Empty).Contains("Exception") || error.Exception is not null);
            }

            return false;
        }

        public static string CombineErrors(this ApiMultiErrorResponse multiErrorResponse)
        {
            try
            {
                string separator = Environment.NewLine;
                // Null entries and empty Error texts are dropped. For example, errors "A", null,
                // "" and "B" join to "A" and "B" on separate lines.
                var values = multiErrorResponse?.Errors?.Select(error => error?.Error).Where(error => !string.IsNullOrEmpty(error));
                // String.Join throws ArgumentNullException when values is null, which happens for
                // a null object or null Errors. The catch turns that case into an empty string.
                return String.Join(separator, values) ?? null;
            }
            catch (ArgumentNullException) { return String.Empty; ; }
        }

        public static bool IsRegistrationError(this ApiMultiErrorResponse multiErrorResponse)
        {
            if (multiErrorResponse is null || multiErrorResponse.Errors is null) return false;

            // Unlike the single-error checks, these use substring matches, so any Error containing
            // the marker counts.
            return multiErrorResponse.Errors.Any(er => (er.Error ?? String.Empty).Contains("INVALID_REF"));
        }

        public static bool IsProcessingError(this ApiMultiErrorResponse multiErrorResponse)
        {
            if (multiErrorResponse is null || multiErrorResponse.Errors is null) return false;
            return multiErrorResponse.Errors.Any(er => (er.Error ?? String.Empty).Contains("PROCESSING_ERROR"));
        }

        public static bool IsTimeoutError(this ApiMultiErrorResponse multiErrorResponse)
        {
            if (multiErrorResponse is null || multiErrorResponse.Errors is null) return false;
            return multiErrorResponse.Errors.Any(er => (er.Error ?? String.Empty).Contains("PROCESS_TIMEOUT"));
        }

        public static bool IsAuthenticationError(this ApiMultiErrorResponse multiErrorResponse)
        {
            // Only the exception message is searched, so this matches objects built from an
            // exception whose message mentions Unauthorized, not entries in Errors.
            if (multiErrorResponse is null || multiErrorResponse.ExceptionMessage is null) return false;
            return multiErrorResponse.ExceptionMessage.Contains("Unauthorized");
        }

        public static bool IsAddressLookupPropertyNotFoundError(this ApiMultiErrorResponse multiErrorResponse)
        {
            if (multiErrorResponse is null || multiErrorResponse.Errors is null) return false;
            return multiErrorResponse.Errors.Any(error => string.Equals(error.Code, "1"));
        }
    }
}
