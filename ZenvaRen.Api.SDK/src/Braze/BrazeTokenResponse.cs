/*
 * Deserialized body of the token call, holding just the issued token string.
 */
namespace ZenvaRen.Api.SDK.Braze
{
    public class BrazeTokenResponse
    {
        public string Token { get; set; }
    }
}
