/*
 * Holds a single API error body plus the exception that produced it, and classifies it by
 * comparing Error or Code with fixed strings. Every check returns false for a null response.
 */
using Newtonsoft.Json;
using System;

namespace ZenvaRen.Api.SDK.Common
{
    public class ApiErrorResponse
    {
        [JsonProperty(PropertyName = "Error")]
        public string Error { get; set; }
        [JsonProperty(PropertyName = "Message")]
        public string Message { get; set; }
        [JsonProperty(PropertyName = "Code")]
        public string Code { get; set; }
        [JsonIgnore]
        public Exception Exception { get; set; }
    }

    public static class ApiErrorResponseExtensions
    {
        /// <summary>
        /// True when Error names an exception type or an exception is attached. Errors built by
        /// ExceptionContentsAsApiErrorResponseAsync always attach one, so they all match.
        /// </summary>
        public static bool HasThrownException(this ApiErrorResponse errorResponse) =>
            (errorResponse?.Error?.Contains("Exception") ?? false) || (errorResponse?.Exception != null);

        /// <summary>
        /// Matches either the exact Error text or Code "2". Both comparisons are ordinal and
        /// case-sensitive.
        /// </summary>
        public static bool IsRegistrationError(this ApiErrorResponse errorResponse) =>
            (errorResponse?.Error == "Vehicle Lookup Error") || errorResponse?.Code == "2";

        public static bool IsAccountEmailError(this ApiErrorResponse errorResponse) =>
            (errorResponse?.Error == "Quote Lookup Error" || errorResponse?.Error == "Quick Quote Error");

        public static bool IsMoreDetailsRequiredError(this ApiErrorResponse errorResponse) =>
            (errorResponse?.Error == "Indicative Price Error");

        public static bool IsValidationError(this ApiErrorResponse errorResponse) =>
            (errorResponse?.Error == "Validation Error");

        public static bool IsPostcodeError(this ApiErrorResponse errorResponse) =>
            (errorResponse?.Error == "Postcode Lookup Error");
    }
}
