/*
 * Reminders tab page. When its view model signals ShouldGoToAddNewProductsPage, it pushes a modal
 * AddNewProductsPage with AddNewProductsSource.None.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Pages.MyProducts;

namespace ZenvaRen.Mobile.Pages;

/// <summary>
/// The reminders tab: all the user's reminders, and adding more.
/// </summary>
public partial class RemindersPage : ScrollingPage, IMainTabbedPage
{
    public RemindersPage() : base(typeof(RemindersViewModel))
    {
        InitializeComponent();
    }

    /// <summary>
    /// The screen-view name this page reports, taken from the reminders tracking events.
    /// </summary>
    protected override string PageName => TrackingEvents.Reminders.ScreenViews.Reminders;

    private RemindersViewModel ViewModel => GetViewModel<RemindersViewModel>();

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Subscribed on each appearance and handed to AddToDisposables. The modal push runs on the
        // captured context, and its task is not awaited.
        AddToDisposables(ViewModel.ShouldGoToAddNewProductsPage
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => Navigation.PushModalAsync(new AddNewProductsPage(AddNewProductsSource.None))));
    }
}
