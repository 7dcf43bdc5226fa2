/*
 * Sample page that pops itself off the navigation stack when its view model signals going back.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.ViewModels;

namespace ZenvaRen.Mobile.Pages.Samples;

public partial class SampleQRPage : ScrollingPage
{
    /// <summary>
    /// Recomputed on each read as local now plus 12 h 31 min, so 09:00 gives 21:31.
    /// </summary>
    public DateTime FutureDate
    {
        get
        {
            var date = DateTime.Now;
            date = date.AddHours(12);
            return date.AddMinutes(31);
        }
    }

    public SampleQRPage() : base(typeof(NavigationalBaseViewModel))
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Pops on the context current when the page appears, and hands the subscription to the
        // page's disposables.
        AddToDisposables(GetViewModel<NavigationalBaseViewModel>().ShouldGoBack
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => Navigation.PopAsync()));
    }
}
