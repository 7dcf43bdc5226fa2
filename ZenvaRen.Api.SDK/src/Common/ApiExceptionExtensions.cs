/*
 * Converts caught exceptions into the SDK's error objects, so services can emit them as values
 * instead of failing the stream.
 */
using Refit;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZenvaRen.Api.SDK.Common
{
    public static class ApiExceptionExtensions
    {
        public async static Task<ApiErrorResponse> ExceptionContentsAsApiErrorResponseAsync(this Exception exception)
        {
            if (exception is ApiException caughtException)
            {
                // Refit deserializes the error body here. If that yields null, or the exception is
                // not an ApiException, the fallback below sets Error to the type's full name, for
                // example "System.TimeoutException".
                var content = await caughtException.GetContentAsAsync<ApiErrorResponse>();
                if (content is not null)
                {
                    content.Exception = exception;
                    return content;
                }
            }

            return new ApiErrorResponse
            {
                Error = exception.GetType().ToString(),
                Message = exception.Message,
                Exception = exception
            };
        }

        public static ApiMultiErrorResponse ExceptionContentsAsMultiApiErrorResponse(this Exception exception) =>
            new ApiMultiErrorResponse
            {
                ExceptionMessage = exception.Message,
                Exception = exception
            };
    }
}
