using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Core.Models;

namespace ZenvaRen.Core.ViewModels;

/// <summary>
/// A car finance quote, with the way on to the full quote on the web.
/// </summary>
public class CarFinanceResultViewModel : NavigationalBaseViewModel
{
    private readonly Subject<WebAboutItem> shouldGetFullQuote = new();
    private CarFinanceQuote quote;

    public CarFinanceResultViewModel()
    {
        GetFullQuote = new BaseCommand(_ => shouldGetFullQuote.OnNext(WebLinks.CarFinance(Quote?.Registration)));
    }

    public CarFinanceQuote Quote
    {
        get => quote;
        set
        {
            SetProperty(ref quote, value);
            OnPropertyChanged(nameof(Disclaimer));
        }
    }

    public IObservable<WebAboutItem> ShouldGetFullQuote => shouldGetFullQuote;

    public ICommand GetFullQuote { get; }

    /// <summary>
    /// The representative example the quote's figures make.
    /// </summary>
    public string Disclaimer => Quote?.Result is { } result
        ? string.Format(Strings.CarFinanceDisclaimer, result.CarValue - result.Deposit, result.Term, result.Apr, result.TotalAmountRepayment)
        : null;
}
