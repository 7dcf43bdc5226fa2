using ZenvaRen.Core.Container;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.QuickQuote.CarQuickQuote;

namespace ZenvaRen.Mobile.Pages.QuickQuote.CarQuickQuote;

/// <summary>
/// The three best prices of a car quick quote.
/// </summary>
public partial class CarQQResultPage : ScrollingPage
{
    /// <summary>
    /// A new result (shouldCaptureEvent) is kept with the saved quick quotes; one opened from them
    /// is only shown.
    /// </summary>
    public CarQQResultPage(TopThreeCarQuickQuotes quote, bool shouldCaptureEvent)
        : base(Container.Current.Resolve<IFactory<TopThreeCarQQViewModel, TopThreeCarQuickQuotes>>().Create(quote))
    {
        InitializeComponent();
        QuoteOverview.CreationDate = quote.RequestStartTime.ToLocalTime();

        if (shouldCaptureEvent)
        {
            _ = Container.Current.Resolve<IRepository<TopThreeCarQuickQuotes>>().Upsert(quote);
        }
    }

    private async void CloseButton_Clicked(object sender, EventArgs e) => await Navigation.PopModalAsync();
}
