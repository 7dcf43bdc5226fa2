/*
 * A page showing a MyProductsStartScreenViewModel built from the given product view model, turning
 * that view model's signals into navigation. On each appearance it subscribes to three streams:
 * close, add details and delete product. Subscriptions are handed to AddToDisposables.
 */
using System.Diagnostics.CodeAnalysis;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Extensions;
using DomainStrings = ZenvaRen.Core.Strings;
using ZenvaRen.Mobile.Pages;
using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Mobile.Pages.MyProducts;

public partial class MyProductsStartScreenPage : ScrollingPage
{
    protected override string PageName => TrackingEvents.Reminders.ScreenViews.AddNewReminderOverview;
    /// <summary>
    /// Tracking properties come from the policy type of the wrapped product view model.
    /// </summary>
    protected override IDictionary<string, object> AnalyticsProperties => ViewModel.ProductViewModel.PolicyType.GetDefaultTrackingProperties();

    private MyProductsStartScreenViewModel ViewModel => GetViewModel<MyProductsStartScreenViewModel>();

    public MyProductsStartScreenPage(ProductBaseViewModel productViewModel) : base(new MyProductsStartScreenViewModel(productViewModel))
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // A close signal dismisses the top modal page.
        AddToDisposables(ViewModel.ShouldClose.Subscribe(_ => Navigation.PopModalAsync()));

        AddToDisposables(ViewModel.ShouldNavigateToAddDetails.Subscribe(async productBaseViewModel =>
        {
            // Opens the details page for the product view model the stream emits, without
            // animation.
            Navigation.PushAsync(new AddProductInformationPage(productBaseViewModel), animated: false);
        }));

        AddToDisposables(ViewModel.ShouldDeleteProduct.Subscribe(deleteProductAction =>
        {
            // On confirmation the whole modal stack unwinds to root; on cancel only the
            // confirmation modal is popped.
            PresentSemiTransparentModalPage(new DeleteProductConfirmationPage(
                    deleteConfirmed: () => Navigation.UnwindModalStackToRoot(),
                    deleteProductConfirmation: deleteProductAction,
                    deleteCancelled: () => Navigation.PopModalAsync()
                    , trackingReference: TrackingEvents.Reminders.ScreenViews.DeleteReminderSkeletonConfirmation),
                true);
        }));
    }
}
