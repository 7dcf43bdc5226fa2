/*
 * Refit contract that fetches a Braze token by GET, sending the caller's token as a Bearer
 * authorization header.
 */
using Refit;
using System.Threading.Tasks;

namespace ZenvaRen.Api.SDK.Braze
{
    public interface IBrazeAuthApi
    {
        [Get("/api/jwtprovider/brazejwt")]
        Task<BrazeTokenResponse> GetAuthToken([Authorize("Bearer")] string bearerToken);
    }
}
