/*
 * Shows the Play in-app review prompt after resetting when the alert is next due and logging an
 * analytics event. RequestReview asks the review manager for a review flow and registers this
 * object as the completion listener. OnComplete then runs twice: once when the request ends, where
 * it launches the flow, and again when the flow ends. The forceReturn field tells the two calls
 * apart, and tcs carries the outcome back to RequestReview's await.
 */
using Android.Content;
using ZenvaRen.Core.Analytics;
using static ZenvaRen.Core.Analytics.TrackingEvents;
using ZenvaRen.Core.Services;
using Xamarin.Google.Android.Play.Core.Tasks;

namespace ZenvaRen.Mobile.Platforms.Services;

public class RatingAlertProvider : Java.Lang.Object, IRatingAlertProvider, IOnCompleteListener
{
    private readonly IAppConfig appConfig;
    private readonly IAnalyticsService analyticsService;
    private readonly IAppVersionProvider appVersionProvider;

    private Xamarin.Google.Android.Play.Core.Review.IReviewManager manager;
    private TaskCompletionSource<bool> tcs;
    private bool forceReturn;

    public RatingAlertProvider(IAppConfig appConfig, IAnalyticsService analyticsService, IAppVersionProvider appVersionProvider)
    {
        this.appConfig = appConfig;
        this.analyticsService = analyticsService;
        this.appVersionProvider = appVersionProvider;
    }

    public void ShowRatingAlert()
    {
        appConfig.ResetWhenToShowRatingAlert();

        TrackRatingAlertResponse();

        RequestReview();
    }

    public void OnComplete(Xamarin.Google.Android.Play.Core.Tasks.Task task)
    {
        // A failed request ends the wait with false without launching anything. The second
        // callback, where forceReturn is true, ends it with true.
        if (!task.IsSuccessful || forceReturn)
        {
            tcs.TrySetResult(forceReturn);
            return;
        }

        try
        {
            var reviewInfo = ((Xamarin.Google.Android.Play.Core.Review.ReviewInfo)task.GetResult(Java.Lang.Class.FromType(typeof(Xamarin.Google.Android.Play.Core.Review.ReviewInfo))));
            // This is set before launching because the flow's completion calls back into this same
            // method, and it must then finish the wait instead of launching again.
            forceReturn = true;
            using (var flow = manager.LaunchReviewFlow(MainActivity.Instance, reviewInfo))
            {
                flow.AddOnCompleteListener(this);
            }
        }
        catch (Exception)
        {
            tcs.TrySetResult(false);
        }
    }

    private void TrackRatingAlertResponse()
    {
        var props = new Dictionary<string, object>
        {
            { GeneralEventProperties.Response, GeneralEventProperties.Yes }
        };

        analyticsService.TrackEvent(Others.Events.RatingAlertShown, props);
    }

    private async void RequestReview()
    {
        // Ends any earlier pending request so that its awaiter never hangs when a new prompt
        // starts.
        tcs?.TrySetResult(false);

        tcs = new TaskCompletionSource<bool>();

        using var manager = Xamarin.Google.Android.Play.Core.Review.ReviewManagerFactory.Create(MainActivity.Instance);

        // The manager is kept in a field because OnComplete needs it to launch the flow once the
        // request returns.
        this.manager = manager;

        forceReturn = false;

        using var request = this.manager.RequestReviewFlow();

        request.AddOnCompleteListener(this);

        // The manager and the request are disposed only after OnComplete sets the result, because
        // the using scope lasts past this await.
        await tcs.Task;
    }
}
