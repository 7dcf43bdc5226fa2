using ZenvaRen.Core.Container;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.QuickQuote.HomeQuickQuote;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.QuickQuote.HomeQuickQuote;

namespace ZenvaRen.Mobile.Pages.QuickQuote.HomeQuickQuote;

/// <summary>
/// The three best prices of a home quick quote.
/// </summary>
public partial class HomeQQResultPage : ScrollingPage
{
    /// <summary>
    /// A new result (shouldCaptureEvent) is kept with the saved quick quotes; one opened from them
    /// is only shown.
    /// </summary>
    public HomeQQResultPage(TopThreeHomeQuickQuotes quote, bool shouldCaptureEvent)
        : base(Container.Current.Resolve<IFactory<TopThreeHomeQQViewModel, TopThreeHomeQuickQuotes>>().Create(quote))
    {
        InitializeComponent();
        QuoteOverview.CreationDate = quote.RequestStartTime.ToLocalTime();

        if (shouldCaptureEvent)
        {
            _ = Container.Current.Resolve<IRepository<TopThreeHomeQuickQuotes>>().Upsert(quote);
        }
    }

    private async void CloseButton_Clicked(object sender, EventArgs e) => await Navigation.PopModalAsync();
}
