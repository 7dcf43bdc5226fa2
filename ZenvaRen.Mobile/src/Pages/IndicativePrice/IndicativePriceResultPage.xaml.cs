/*
 * Displays an indicative price quote result. The constructor puts the quote on the view model
 * before the XAML loads. On each appearance the page subscribes to view-model signals and maps
 * them to navigation: going back, unwinding modals to the root, opening the full-quote URL, or
 * presenting the finance quote page. It then swings a gauge needle to an angle picked by the
 * quote's confidence level.
 */
using System.Reactive.Linq;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.ViewModels.IndicativePrice;
using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.Pages.IndicativePrice;

public partial class IndicativePriceResultPage : ScrollingPage
{
    /// <summary>
    /// Confidence levels 1 to 5 map to angles spaced 34 apart, e.g. level 3 gives 90; any other
    /// level makes the lookup throw.
    /// </summary>
    readonly Dictionary<int, int> confidenceValueAngles = new()
    {
        { 1, 22 },
        { 2, 56 },
        { 3, 90 },
        { 4, 124 },
        { 5, 158 }
    };

    public IndicativePriceResultPage(IndicativePriceQuote quote) : base(typeof(IndicativePriceResultViewModel))
    {
        ViewModel.Quote = quote;

        InitializeComponent();
    }

    protected override string PageName => TrackingEvents.IndicativePrice.ScreenViews.IndicativePriceQuoteResult;

    IndicativePriceResultViewModel ViewModel => GetViewModel<IndicativePriceResultViewModel>();

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // ObserveOn the captured context runs each navigation call back on the thread that ran
        // OnAppearing.
        AddToDisposables(ViewModel.ShouldGoBack.ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => Navigation.PopAsync()));

        AddToDisposables(ViewModel.ShouldClose.ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => Navigation.UnwindModalStackToRoot()));

        AddToDisposables(ViewModel.ShouldGetFullQuote.ObserveOn(SynchronizationContext.Current)
            .Subscribe(item => Navigation.OpenUrl(item, PageNavigationType.ModalStack)));

        AddToDisposables(ViewModel.ShouldGetFinanceQuote.ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ =>
            {
                PresentSemiTransparentModalPage(new IndicativePriceGetCarFinanceQuotePage(ViewModel.Quote.Request.VehicleRegistrationNumber));
                // Marks the finance quote as requested and hides the question once the finance
                // page is shown.
                ViewModel.FinanceQuoteRequested = true;
                ViewModel.IsFinanceQuestionVisible = false;
            }));

        StartConfidenceNeedleAnimation(confidenceValueAngles[ViewModel.Quote.Result.ConfidenceLevel]);
    }

    void StartConfidenceNeedleAnimation(int angle)
    {
        confidenceGuage.StartConfidenceNeedleAnimation(angle);
    }
}
