/*
 * Hosts a page whose view model is ProductCheckDetailsPageViewModel and passes its two signals on
 * to callbacks given by the caller. Each time the page appears, it subscribes ShouldCheckDetails
 * to the details callback and ShouldCancel to the cancel callback, and hands both subscriptions to
 * AddToDisposables.
 */
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.ViewModels.MyProducts;

namespace ZenvaRen.Mobile.Pages.MyProducts;

public partial class ProductCheckDetailsPage : BaseContentPage
{
    private readonly Action checkDetails;
    private readonly Action cancel;
    public ProductCheckDetailsPage(Action checkDetails, Action cancel)
        : base(typeof(ProductCheckDetailsPageViewModel))
    {
        this.checkDetails = checkDetails;
        this.cancel = cancel;
        InitializeComponent();
    }

    protected override string PageName => TrackingEvents.Reminders.ScreenViews.ReminderRenewalConfirmation;

    protected override void OnAppearing()
    {
        base.OnAppearing();

        var viewModel = GetViewModel<ProductCheckDetailsPageViewModel>();

        // The value each signal emits is ignored. Only the fact that it fired matters, and it
        // triggers the callback the constructor stored.
        AddToDisposables(viewModel.ShouldCheckDetails.Subscribe(_ => checkDetails()));
        AddToDisposables(viewModel.ShouldCancel.Subscribe(_ => cancel()));
    }
}
