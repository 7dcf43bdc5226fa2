/*
 * Exposes the form post as an observable whose payload is Unit, since the call returns no data.
 */
using System;
using System.Reactive;
using ZenvaRen.Api.SDK.Common;

namespace ZenvaRen.Api.SDK.SantaCompetition
{
    public interface ISantaCompetitionService
    {
        IObservable<ApiResponse<Unit, ApiErrorResponse>> PostSantaCompetitionForm(SantaCompetitionRequest request);
    }
}
