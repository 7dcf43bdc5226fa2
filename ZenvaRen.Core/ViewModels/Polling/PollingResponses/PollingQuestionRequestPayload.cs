using System.Reactive.Linq;

namespace ZenvaRen.Core.ViewModels.Polling.PollingResponses;

/// <summary>
/// A quote request and the questions to ask while it is worked out.
/// </summary>
public class PollingQuestionRequestPayload<TRequest>
{
    public PollingQuestionRequestPayload(TRequest requestPayload, IObservable<IEnumerable<PollingQuestionBaseViewModel>> questions)
    {
        RequestPayload = requestPayload;
        PollingQuestionBaseViewModelObservable = questions.Take(1).SelectMany(list => list.ToObservable()
            .Select(question => Observable.Return(question).Concat(question.Answered.Take(1).Select(_ => question).IgnoreElements()))
            .Concat());
    }

    public TRequest RequestPayload { get; }

    /// <summary>
    /// Each question in turn, the next once the one before is answered; completes after the last.
    /// </summary>
    public IObservable<PollingQuestionBaseViewModel> PollingQuestionBaseViewModelObservable { get; }
}
