/*
 * IsError treats any non-empty ErrorMessage as failure, and a null or empty one as success.
 */
using System;

namespace ZenvaRen.Api.SDK.QuickQuote
{
    public static class HomeQuickQuoteApiResponseExtensions
    {
        public static bool IsError(this HomeQuickQuoteApiResponse result)
            => !String.IsNullOrEmpty(result.ErrorMessage);
    }
}
