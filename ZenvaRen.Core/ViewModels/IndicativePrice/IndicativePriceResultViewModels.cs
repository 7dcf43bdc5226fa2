using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Api.SDK.CarFinance;
using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.QuickQuote;
using ZenvaRen.Core.ViewModels.Quotes;

namespace ZenvaRen.Core.ViewModels.IndicativePrice;

/// <summary>
/// An indicative insurance price; offers a car finance quote while that feature is on and none
/// has been asked for yet.
/// </summary>
public class IndicativePriceResultViewModel : ModalPageViewModel
{
    private readonly IObservable<bool> carFinanceEnabled;
    private readonly Subject<WebAboutItem> shouldGetFullQuote = new();
    private readonly Subject<Unit> shouldGetFinanceQuote = new();
    private IndicativePriceQuote quote;
    private bool isFinanceQuestionVisible;
    private bool financeQuoteRequested;
    private bool financeEnabled;

    public IndicativePriceResultViewModel(IObservable<bool> carFinanceEnabled)
    {
        this.carFinanceEnabled = carFinanceEnabled;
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

    private void UpdateFinanceQuestion() => IsFinanceQuestionVisible = financeEnabled && !financeQuoteRequested;
}

/// <summary>
/// Gets a car finance quote for a vehicle: the vehicle's value is looked up, then priced with the
/// representative finance example.
/// </summary>
public class IndicativePriceGetCarFinanceQuotePageViewModel : BaseViewModel
{
    /// <summary>
    /// The representative example the finance quote uses: 48 monthly payments in arrears after a
    /// 10% deposit, at 9.9% APR.
    /// </summary>
    private const int Term = 48;
    private const double DepositShare = 0.1;
    private const double RepresentativeApr = 9.9;

    private readonly IQuickQuoteService quickQuoteService;
    private readonly ICarFinanceService carFinanceService;
    private readonly Subject<Unit> shouldClose = new();
    private readonly NamedCommand closeCommand;
    private string registration;
    private string message;
    private NamedCommand primaryCommand;
    private NamedCommand secondaryCommand;

    public IndicativePriceGetCarFinanceQuotePageViewModel(IQuickQuoteService quickQuoteService, ICarFinanceService carFinanceService)
    {
        this.quickQuoteService = quickQuoteService;
        this.carFinanceService = carFinanceService;
        closeCommand = new NamedCommand(Strings.Close, _ => shouldClose.OnNext(Unit.Default));
        PrimaryCommand = new NamedCommand(Strings.GetMyFinanceQuote, async _ => await GetQuote());
        SecondaryCommand = new NamedCommand(Strings.NotNow, _ => shouldClose.OnNext(Unit.Default));
    }

    public string Registration
    {
        set
        {
            registration = value;
            Message = string.Format(Strings.GetFinanceQuoteFor, value);
        }
    }

    public string Message
    {
        get => message;
        private set => SetProperty(ref message, value);
    }

    /// <summary>
    /// Null hides the button.
    /// </summary>
    public NamedCommand PrimaryCommand
    {
        get => primaryCommand;
        private set => SetProperty(ref primaryCommand, value);
    }

    /// <summary>
    /// Null hides the button.
    /// </summary>
    public NamedCommand SecondaryCommand
    {
        get => secondaryCommand;
        private set => SetProperty(ref secondaryCommand, value);
    }

    public IObservable<Unit> ShouldClose => shouldClose;

    private async Task GetQuote()
    {
        PrimaryCommand = null;
        SecondaryCommand = null;
        try
        {
            var value = await quickQuoteService.GetVehicleValue(registration);
            var carValue = (int)(value.Response?.VehicleValue ?? 0);
            var deposit = (int)(carValue * DepositShare);
            var finance = await carFinanceService.GetCarFinanceQuote(new CarFinanceApiRequest
            {
                CarValue = carValue, Term = Term, Deposit = deposit, Apr = RepresentativeApr
            });
            Message = finance.Response == null || !string.IsNullOrEmpty(finance.Response.ErrorMessage)
                ? Strings.FinanceQuoteFailed
                : string.Format(Strings.FinanceQuoteMonthly, finance.Response.MonthlyTotalRepayment, Term, deposit, RepresentativeApr);
        }
        catch (Exception)
        {
            Message = Strings.FinanceQuoteFailed;
        }
        PrimaryCommand = closeCommand;
    }
}
