/*
 * IsError reports failure whenever the response's ErrorMessage is neither null nor empty.
 */
using System;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public static class QuickQuoteApiResponseExtensions
    {
        public static bool IsError(this QuickQuoteApiResponse result)
            => !String.IsNullOrEmpty(result.ErrorMessage);
    }
}
