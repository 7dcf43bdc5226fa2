/*
 * Service surface for running costs: one call starts a calculation from a request, the other reads
 * its result by instance id, both with multi-error responses.
 */
using System;
using ZenvaRen.Api.SDK.Common;

namespace ZenvaRen.Api.SDK.RunningCosts
{
    public interface IRunningCostsService
    {
        IObservable<ApiResponse<RunningCostsApiRequestResponse, ApiMultiErrorResponse>> GetRunningCosts(RunningCostsApiRequest runningCostsApiRequest);

        IObservable<ApiResponse<RunningCostsApiResult, ApiMultiErrorResponse>> GetRunningCostsRequestStatus(string instanceId);
    }
}
