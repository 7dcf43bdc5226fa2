/*
 * Posts a Santa competition form through a Refit client and reports the outcome as one ApiResponse
 * value. Success carries Unit.Default, and no response body is read. Any exception from the call
 * is converted by ExceptionContentsAsApiErrorResponseAsync into an ApiErrorResponse, which is
 * placed in Error.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using ZenvaRen.Api.SDK.Common;

namespace ZenvaRen.Api.SDK.SantaCompetition
{
    public class SantaCompetitionService : ISantaCompetitionService
    {
        private readonly ISantaCompetitionApi santaCompetitionApi;

        public SantaCompetitionService(IFactory<ISantaCompetitionApi> restServiceFactory)
            : this(restServiceFactory.Create())
        { }

        public SantaCompetitionService(ISantaCompetitionApi santaCompetitionApi)
        {
            this.santaCompetitionApi = santaCompetitionApi;
        }

        public IObservable<ApiResponse<Unit, ApiErrorResponse>> PostSantaCompetitionForm(SantaCompetitionRequest request)
        {
            // Catch switches to the observable of the async conversion, so an error result arrives
            // only after that conversion finishes.
            return santaCompetitionApi.PostSantaCompetitionForm(request)
                    .ToObservable()
                    .Select(response => new ApiResponse<Unit, ApiErrorResponse>
                    {
                        Response = Unit.Default
                    })
                    .Catch<ApiResponse<Unit, ApiErrorResponse>, Exception>(exception =>
                        exception.ExceptionContentsAsApiErrorResponseAsync()
                            .ToObservable()
                            .Select(err => new ApiResponse<Unit, ApiErrorResponse>
                            {
                                Error = err
                            })
                        );
        }
    }
}
