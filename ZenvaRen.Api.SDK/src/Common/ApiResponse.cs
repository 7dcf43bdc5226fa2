/*
 * Pairs a success body with an error; the services set exactly one.
 */
namespace ZenvaRen.Api.SDK.Common
{
    public class ApiResponse<TResponse, TError>
    {
        public TError Error { get; set; }
        public TResponse Response { get; set; }
    }
}
