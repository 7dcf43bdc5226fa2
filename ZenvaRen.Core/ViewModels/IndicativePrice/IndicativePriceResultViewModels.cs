/*
 * Drive the two pages that follow an indicative price. The result page shows the quote and decides
 * whether to offer car finance, and the finance page wraps a CarFinanceQuestionViewModel.
 * IsFinanceQuestionVisible is recomputed by UpdateFinanceQuestion from two inputs: the latest
 * value of the feature stream, which is followed only while the page is active, and the last
 * FinanceQuoteRequested. The finance page forwards the question's changes as its own properties
 * and swaps its buttons once a quote has been requested.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.Polling;
using ZenvaRen.Core.ViewModels.QuickQuote;
using ZenvaRen.Core.ViewModels.Quotes;

namespace ZenvaRen.Core.ViewModels.IndicativePrice;

/// <summary>
/// An indicative insurance price; offers a car finance quote while that feature is on and none
/// has been asked for yet.
/// </summary>
public class IndicativePriceResultViewModel : ModalPageViewModel
{
    /// <summary>
    /// Subscribed in OnActivated; the subscription goes into the activation's disposables, so it
    /// ends when the page deactivates.
    /// </summary>
    private readonly IObservable<bool> carFinanceEnabled;
    private readonly Subject<WebAboutItem> shouldGetFullQuote = new();
    private readonly Subject<Unit> shouldGetFinanceQuote = new();
    private IndicativePriceQuote quote;
    private bool isFinanceQuestionVisible;
    private bool financeQuoteRequested;
    /// <summary>
    /// False until the stream first emits, so the finance offer stays hidden until then.
    /// </summary>
    private bool financeEnabled;

    public IndicativePriceResultViewModel(IObservable<bool> carFinanceEnabled)
    {
        this.carFinanceEnabled = carFinanceEnabled;
        // Always opens the car product's quote link, whatever the quote shown.
        GetFullQuote = new BaseCommand(_ => shouldGetFullQuote.OnNext(QuoteLinks.ForProduct(PolicyType.Car)));
        GetFinanceQuoteCommand = new NamedCommand(Strings.IPNeedAFinanceQuoteTitle, _ => shouldGetFinanceQuote.OnNext(Unit.Default));
    }

    public IndicativePriceQuote Quote
    {
        get => quote;
        set => SetProperty(ref quote, value);
    }

    public bool IsFinanceQuestionVisible
    {
        get => isFinanceQuestionVisible;
        set => SetProperty(ref isFinanceQuestionVisible, value);
    }

    /// <summary>
    /// Write-only: a caller can set it, but it cannot be read or bound back.
    /// </summary>
    public bool FinanceQuoteRequested
    {
        set
        {
            financeQuoteRequested = value;
            UpdateFinanceQuestion();
        }
    }

    /// <summary>
    /// Opens the full car insurance quote on the website.
    /// </summary>
    public ICommand GetFullQuote { get; }

    public NamedCommand GetFinanceQuoteCommand { get; }

    public IObservable<WebAboutItem> ShouldGetFullQuote => shouldGetFullQuote;

    public IObservable<Unit> ShouldGetFinanceQuote => shouldGetFinanceQuote;

    protected override void OnActivated(CompositeDisposable disposables)
    {
        base.OnActivated(disposables);
        disposables.Add(carFinanceEnabled.Subscribe(enabled =>
        {
            financeEnabled = enabled;
            UpdateFinanceQuestion();
        }));
    }

    /// <summary>
    /// For example, enabled true and not yet requested shows the question; turning either input
    /// over hides it.
    /// </summary>
    private void UpdateFinanceQuestion() => IsFinanceQuestionVisible = financeEnabled && !financeQuoteRequested;
}

/// <summary>
/// Offers a car finance quote for the vehicle priced, as the finance question of the quote pages
/// does: a yes values the vehicle and prices the finance, and the quote arrives as a notification.
/// </summary>
public class IndicativePriceGetCarFinanceQuotePageViewModel : BaseViewModel
{
    private readonly CarFinanceQuestionViewModel carFinanceQuestion;
    private readonly Subject<Unit> shouldClose = new();

    public IndicativePriceGetCarFinanceQuotePageViewModel(CarFinanceQuestionViewModel carFinanceQuestion)
    {
        this.carFinanceQuestion = carFinanceQuestion;
        // Message and both commands are computed from the question, so its Text and
        // HasRequestedFinanceQuote changes are re-raised under the page's names; other property
        // changes are ignored.
        carFinanceQuestion.PropertyChanged += (_, args) =>
        {
            switch (args.PropertyName)
            {
                case nameof(CarFinanceQuestionViewModel.Text):
                    OnPropertyChanged(nameof(Message));
                    break;
                case nameof(CarFinanceQuestionViewModel.HasRequestedFinanceQuote):
                    OnPropertyChanged(nameof(PrimaryCommand));
                    OnPropertyChanged(nameof(SecondaryCommand));
                    break;
            }
        };
        // "Not now" and "Close" share this one action and differ only in their label.
        var close = new BaseCommand(_ => shouldClose.OnNext(Unit.Default));
        NotNowCommand = new NamedCommand(Strings.NotNow, close.Execute);
        CloseCommand = new NamedCommand(Strings.Close, close.Execute);
    }

    public string Registration
    {
        // Each set prepares the question again for a car with that registration.
        set => carFinanceQuestion.Prepare(new PollingQuestionParameters(PolicyType.Car, value));
    }

    public string Message => carFinanceQuestion.Text;

    /// <summary>
    /// Asks for the quote; hidden (null) once asked.
    /// </summary>
    public NamedCommand PrimaryCommand => carFinanceQuestion.HasRequestedFinanceQuote ? null : carFinanceQuestion.PrimaryCommand;

    /// <summary>
    /// Before a request the user can only dismiss with "Not now"; after it, PrimaryCommand is null
    /// and "Close" is the one button left.
    /// </summary>
    public NamedCommand SecondaryCommand => carFinanceQuestion.HasRequestedFinanceQuote ? CloseCommand : NotNowCommand;

    public IObservable<Unit> ShouldClose => shouldClose;

    private NamedCommand NotNowCommand { get; }

    private NamedCommand CloseCommand { get; }
}
