using System.Reactive;
using System.Reactive.Linq;
using ZenvaRen.Api.SDK.SantaCompetition;

namespace ZenvaRen.Core.Monitorable;

/// <summary>
/// Enters the Santa competition. The service comes from the container.
/// </summary>
public class SantaCompetitionMonitorableOperation
{
    private readonly ISantaCompetitionService santaCompetitionService;

    public SantaCompetitionMonitorableOperation(ISantaCompetitionService santaCompetitionService)
    {
        this.santaCompetitionService = santaCompetitionService;
    }

    /// <summary>
    /// Sends the entry; an invalid one fails as MonitorableException&lt;SantaCompetitionRequest&gt;.
    /// </summary>
    public IMonitorable<Unit> Enter(SantaCompetitionRequest request) => new Entry(santaCompetitionService, request);

    private class Entry(ISantaCompetitionService service, SantaCompetitionRequest request) : MonitorableOperation<Unit>("Sending your entry")
    {
        protected override async Task<Unit> Run()
        {
            var reply = await service.PostSantaCompetitionForm(request);
            return reply.Error == null ? Unit.Default : throw Replies.Failure(request, reply.Error);
        }
    }
}
