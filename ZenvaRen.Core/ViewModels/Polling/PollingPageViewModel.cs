using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace ZenvaRen.Core.ViewModels.Polling;

/// <summary>
/// The progress page of a long-running operation: its message, its progress and the question
/// shown meanwhile (null for none).
/// </summary>
public class PollingPageViewModel : BaseViewModel
{
    private readonly IObservable<double> progress;
    private readonly IObservable<string> message;
    private readonly IObservable<PollingQuestionBaseViewModel> promotion;
    private string workingMessage;
    private double progressValue;
    private PollingQuestionBaseViewModel currentPromotionViewViewModel;

    public PollingPageViewModel(IObservable<double> progress, IObservable<string> message,
        IObservable<PollingQuestionBaseViewModel> promotion)
    {
        this.progress = progress;
        this.message = message;
        // The caller may share this source with its own wait and start it before the page shows,
        // so it is followed from here and the current question is replayed when the page appears.
        var questions = promotion.Replay(1);
        questions.Connect();
        this.promotion = questions;
    }

    public string WorkingMessage
    {
        get => workingMessage;
        set => SetProperty(ref workingMessage, value);
    }

    public double Progress
    {
        get => progressValue;
        set => SetProperty(ref progressValue, value);
    }

    public PollingQuestionBaseViewModel CurrentPromotionViewViewModel
    {
        get => currentPromotionViewViewModel;
        private set => SetProperty(ref currentPromotionViewViewModel, value);
    }

    /// <summary>
    /// Failures are the operation's to report, so they only end the updates here.
    /// </summary>
    protected override void OnActivated(CompositeDisposable disposables)
    {
        disposables.Add(progress.Subscribe(value => Progress = value, _ => { }));
        disposables.Add(message.Subscribe(value => WorkingMessage = value, _ => { }));
        disposables.Add(promotion.Subscribe(value => CurrentPromotionViewViewModel = value, _ => { }));
    }
}
