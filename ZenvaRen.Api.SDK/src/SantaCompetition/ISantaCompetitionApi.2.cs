/*
 * Refit call posting the competition form body; no response body is read.
 */
using Refit;
using System.Threading.Tasks;

namespace ZenvaRen.Api.SDK.SantaCompetition
{
    public interface ISantaCompetitionApi
    {
        [Post("/findsanta")]
        Task PostSantaCompetitionForm([Body] SantaCompetitionRequest request);
    }
}
