/*
 * Holds fixed text values for authentication outcomes: generic error, missing authorization code,
 * user cancellation and lost connectivity.
 */
namespace ZenvaRen.Api.SDK.MobileBFF
{
	public static class AuthErrorMessages
	{
        public static readonly string GenericError = "Error";
        public static readonly string MissingAuthCode = "Missing authorization code.";
        public static readonly string Canceled = "UserCancel";
        public static readonly string InternetConnectivityError = "Internet connectivity error";
    }
}
