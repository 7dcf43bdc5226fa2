/*
 * Reacts to a Braze authentication error by requesting a new auth token from brazeAuthService and
 * passing its token to brazeUserService.RefreshCurrentUsersToken, which applies it to the SDK. The
 * error message itself is not read.
 */
using Com.Braze.Events;
using ZenvaRen.Api.SDK.Braze;
using ZenvaRen.Core.Services.Braze;
using System;

namespace ZenvaRen.Mobile.Droid.Events;

public class BrazeAuthErrorEventSubscriber : Java.Lang.Object, IBrazeAuthErrorEventSubscriber
{
    private readonly IBrazeAuthService brazeAuthService;
    private readonly IBrazeUserService brazeUserService;

    public BrazeAuthErrorEventSubscriber(IBrazeAuthService brazeAuthService, IBrazeUserService brazeUserService)
    {
        this.brazeAuthService = brazeAuthService;
        this.brazeUserService = brazeUserService;
    }

    public void Trigger(Java.Lang.Object message)
    {
        brazeAuthService.GetAuthToken()
            .Subscribe(response =>
            {
                // A response that carries an error or has no body is ignored, so no token is
                // applied for that attempt.
                if (response.Response != null && response.Error == null)
                {
                    brazeUserService.RefreshCurrentUsersToken(response.Response.Token);
                }
            });
    }
}
