/*
 * Shows a progress screen for a long-running operation, fed by progress, message and optional
 * question observables through its view model. On appearing it starts the animation after a short
 * delay and, two seconds later, signals spinner completion once. A caller can switch it to a
 * success state, which sets progress to 1; later reappearances then close the page.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ZenvaRen.Core.ViewModels.Polling;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.Pages;

public partial class PollingPage : BaseContentPage
{
    private string? pageName;
    private bool animationHasCompletedOneCycle;
    public ReplaySubject<Unit> FullSpinnerRoationComplete { get; private set; } = new ReplaySubject<Unit>();
    private readonly bool shouldAllowAndroidBackButton;

    /// <summary>
    /// A null question stream is replaced by one that emits a single null.
    /// </summary>
    public PollingPage(IObservable<double> progress, IObservable<string> message, string? analyticsPageName = null, IObservable<PollingQuestionBaseViewModel>? promotionViewViewModel = null, bool shouldAllowAndroidBackButton = true) : base(new PollingPageViewModel(progress, message, promotionViewViewModel ?? Observable.Return<PollingQuestionBaseViewModel>(null)))
    {
        if (analyticsPageName != null)
        {
            pageName = analyticsPageName;
        }
        InitializeComponent();
        this.shouldAllowAndroidBackButton = shouldAllowAndroidBackButton;
    }

    protected override string? PageName => pageName;

    PollingPageViewModel ViewModel => GetViewModel<PollingPageViewModel>();

    public async Task PlayAnimationAsync()
    {
        await Task.Delay(500);
        animationView.IsAnimationEnabled = true;
    }

    /// <summary>
    /// The returned task completes only after both the fade-outs and the 1.8-second delay finish.
    /// </summary>
    public Task ActivateSuccessStateAndPauseMomentarily(string successMessage)
    {
        return Task.WhenAll(
            titleText.FadeTo(0, 250),
            animationView.FadeTo(0, 250),
            pollingQuestionView.FadeTo(0, 250).ContinueWith(_ =>
            {
                // The continuation may run off the UI thread, so the view changes are marshalled
                // back to it.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    animationView.IsVisible = false;
                    pollingQuestionView.IsVisible = false;
                    tickImage.IsVisible = true;
                    ViewModel.WorkingMessage = successMessage;
                    titleText.FadeTo(1, 250);
                    tickImage.FadeTo(1, 250);
                    ViewModel.Progress = 1;
                });
            }),
            Task.Delay(1800));
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        PlayAnimationAsync();

        // The replay subject lets subscribers that attach after this two-second tick still receive
        // it.
        AddToDisposables(Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ =>
            {
                // The flag keeps later appearances from signalling again.
                if (!animationHasCompletedOneCycle)
                {
                    FullSpinnerRoationComplete.OnNext(Unit.Default);
                    animationHasCompletedOneCycle = true;
                }
            }));
    }

    protected override void OnReappearing()
    {
        base.OnReappearing();
        // Progress of 1 is set by the success state, so a finished page removes itself when
        // revisited.
        if (ViewModel.Progress == 1)
        {
            this.PopPollingPage(animated: true);
        }
    }

    protected override bool OnBackButtonPressed()
    {
        if (shouldAllowAndroidBackButton)
        {
            this.PopPollingPage(animated: true);
        }

        // Returning true always consumes the back press, so a disallowed press does nothing.
        return true;
    }
}
