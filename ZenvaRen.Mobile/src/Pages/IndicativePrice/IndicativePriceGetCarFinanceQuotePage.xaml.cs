using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.ViewModels.IndicativePrice;
using System.Reactive.Linq;
#if ANDROID
using Microsoft.Maui.Platform;
#endif

namespace ZenvaRen.Mobile.Pages.IndicativePrice;

using CommunityToolkit.Maui.Converters;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.UIComponents.Pages;
using Microsoft.Maui.Controls.Compatibility;

public partial class IndicativePriceGetCarFinanceQuotePage:BaseContentPage
{
    public IndicativePriceGetCarFinanceQuotePage(string registration) : base(typeof(IndicativePriceGetCarFinanceQuotePageViewModel))
    {
        ViewModel.Registration = registration;
        InitializeComponent();
    }

    protected override string PageName => TrackingEvents.IndicativePrice.ScreenViews.IndicativePriceCarFinanceRequest;

    IndicativePriceGetCarFinanceQuotePageViewModel ViewModel => GetViewModel<IndicativePriceGetCarFinanceQuotePageViewModel>();

    protected override void OnAppearing()
    {
        base.OnAppearing();

        AddToDisposables(ViewModel.ShouldClose
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => Navigation.PopModalAsync())
        );
    }
}
