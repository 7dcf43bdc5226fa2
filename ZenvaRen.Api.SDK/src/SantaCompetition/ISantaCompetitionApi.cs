/*
 * Posts a competition form as a buffered request body and returns no response content.
 */
using Refit;
using System.Threading.Tasks;

namespace ZenvaRen.Api.SDK.SantaCompetition
{
    public interface ISantaCompetitionApi
    {
        [Post(RequestUris.PostSantaCompetitionForm)]
        Task PostSantaCompetitionForm([Body(true)] SantaCompetitionRequest request);
    }
}
