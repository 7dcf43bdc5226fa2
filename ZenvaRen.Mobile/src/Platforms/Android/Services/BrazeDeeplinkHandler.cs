/*
 * Handles push-notification deep links for the Braze SDK on Android. The factory methods build
 * push-channel UriActions. GotoUri passes links that use the app scheme to
 * IWeldarenSchemeUrlService, and waits for the splash screen to finish when no root page exists
 * yet.
 */
using Android.Content;
using Android.Net;
using Android.OS;
using Com.Braze;
using Com.Braze.Enums;
using Com.Braze.UI.Actions;
using ZenvaRen.Mobile.Pages;
using ZenvaRen.Mobile.Services;
using Java.Lang;
using System;
using System.Reactive.Linq;
using System.Threading;
using Uri = Android.Net.Uri;

namespace ZenvaRen.Mobile.Platforms.Android.Services
{
    public class BrazeDeeplinkHandler : Java.Lang.Object, IBrazePushDeeplinkHandler
    {
        private readonly IWeldarenSchemeUrlService weldarenSchemeUrlService;

        public BrazeDeeplinkHandler(IWeldarenSchemeUrlService weldarenSchemeUrlService)
        {
            this.weldarenSchemeUrlService = weldarenSchemeUrlService;
        }

        public UriAction CreateUriActionFromUri(Uri uri, Bundle extras, bool openInWebView, Channel channel)
        {
            // The extras, openInWebView and channel arguments are ignored: each action has no
            // extras, never opens in a web view and is tagged as push.
            return new UriAction(uri, null, false, Channel.Push);
        }

        public UriAction CreateUriActionFromUrlString(string url, Bundle extras, bool openInWebView, Channel channel)
        {
            return new UriAction(Uri.Parse(url), null, false, Channel.Push);
        }

        public int GetIntentFlags(IBrazeDeeplinkHandler.IntentFlagPurpose intentFlagPurpose)
        {
            // Returning zero adds no intent flags for any purpose.
            return 0;
        }

        public void GotoNewsFeed(Context context, NewsfeedAction newsfeedAction)
        {
        }

        public void GotoUri(Context context, UriAction uriAction)
        {
            // Only links with the com.weldaren scheme are routed. Links with any other scheme are
            // not executed here.
            if (uriAction.Uri!.Scheme == "com.weldaren")
            {
                // The URL is captured before uriAction.Uri is overwritten below, so a deferred
                // handler still receives the original link.
                var url = new System.Uri(uriAction.Uri.ToString());
                if (App.RootPage == null)
                {
                    // Take(1) handles only the first splash-finished signal, and ObserveOn runs
                    // the handler on the synchronization context current at this call.
                    SplashScreenPage.OnSplashScreenFinished
                                    .Take(1)
                                    .ObserveOn(SynchronizationContext.Current)
                                    .Subscribe(_ =>
                                    {
                                        weldarenSchemeUrlService.Handle(url);
                                    });
                }
                else
                {
                    weldarenSchemeUrlService.Handle(new System.Uri(uriAction.Uri.ToString()));
                }
                // The service already holds the link, so the action is executed against a
                // placeholder URI instead of the original.
                uriAction.Uri = Uri.Parse("com.weldaren://ignorethis");
                uriAction.Execute(context);
            }
        }
    }
}
