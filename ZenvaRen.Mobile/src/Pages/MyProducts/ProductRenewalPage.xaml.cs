/*
 * Code-behind for a modal renewal page that turns view-model signals into navigation. The
 * constructor gives the view model the product and renewal texts, and OnAppearing subscribes to
 * three of its observables. Close pops the modal, check-details shows a semi-transparent details
 * page, and delete shows a confirmation page built from the renewal texts.
 */
using System.Reactive.Linq;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.Pages.MyProducts
{
    public partial class ProductRenewalPage
    {
        public ProductRenewalPage(ProductBaseViewModel productBaseViewModel, RenewalScreenDetails renewalScreenDetails)
            : base(typeof(MyProductsRenewalPageViewModel))
        {
            // Both values are set before InitializeComponent, so they are already on the view
            // model when the XAML loads.
            GetViewModel<MyProductsRenewalPageViewModel>().ProductViewModel = productBaseViewModel;
            GetViewModel<MyProductsRenewalPageViewModel>().RenewalScreenDetails = renewalScreenDetails;

            InitializeComponent();
        }

        protected override string PageName => TrackingEvents.Reminders.ScreenViews.ReminderRenew;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var vm = GetViewModel<MyProductsRenewalPageViewModel>();

            // Each subscription goes through AddToDisposables rather than being dropped, because
            // OnAppearing can run again.
            AddToDisposables(vm.ShouldClose
                .Subscribe(_ => Navigation.PopModalAsync()));

            AddToDisposables(vm.ShouldGoToCheckDetailsPage.Subscribe(_ =>
            {
                PresentSemiTransparentModalPage(new ProductCheckDetailsPage(async () =>
                {
                    // The root switches to My Policies and the product view is pushed before this
                    // modal is popped; the awaits keep that order.
                    App.RootPage?.GoToMyPolicies(null, DueDateReminderType.None);
                    await Navigation.PushAsync(new ViewProductPage(vm.ProductViewModel, DueDateReminderType.None));
                    await Navigation.PopModalAsync();
                }, async () => { await Navigation.UnwindModalStackToRoot(animated: true); }), animate: true);
            }));

            AddToDisposables(vm.ShouldDeleteProduct
                .Subscribe(deleteProductAction =>
                {
                    // The emitted delete action is what runs on confirm, and both the other
                    // callbacks unwind every modal to the root.
                    PresentSemiTransparentModalPage(new PrimaryTertiaryQuestionFakeLoadingPage(() =>
                        {
                            Navigation.UnwindModalStackToRoot(animated: true);
                        }, deleteProductAction,
                        () =>
                        {
                            Navigation.UnwindModalStackToRoot(animated: true);
                        }, Strings.RemindersDeleteReminderInProgress, vm.RenewalScreenDetails.SuccessfulRemovalText,
                        vm.RenewalScreenDetails.RemoveQuestionText, vm
                            .RenewalScreenDetails.RemoveButtonText, Strings.Cancel,
                        TrackingEvents.Reminders.ScreenViews.DeleteExistingReminderConfirmation), animate: true);
                }));
        }
    }
}
