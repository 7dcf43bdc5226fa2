/*
 * Presents the add-products screen over an AddNewProductsViewModel and turns its signals into
 * navigation. Each time the page appears it subscribes to three view-model streams, passing each
 * subscription to AddToDisposables. An optional callback receives true when the flow ends through
 * the fake loading screen, or false when it is closed; both paths then unwind modals to the root.
 */
using System.Reactive.Linq;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Automation;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.Buttons;

namespace ZenvaRen.Mobile.Pages.MyProducts
{
    public partial class AddNewProductsPage : BaseContentPage
    {
        public AddNewProductsPage(AddNewProductsSource addNewProductsSource, List<PolicyType> previousProductsAdded = null)
            : base(new AddNewProductsViewModel(addNewProductsSource, previousProductsAdded))
        {
            InitializeComponent();
        }

        public AddNewProductsPage(AddNewProductsSource addNewProductsSource, Action<bool> addProductsOnFinished,
            List<PolicyType> previousProductsAdded = null)
            : this(addNewProductsSource, previousProductsAdded)
        {
            this.addProductsOnFinished = addProductsOnFinished;
            // The skip button is shown only when a completion callback is supplied.
            addProductsView.ShowSkipButton = true;
        }

        private Action<bool> addProductsOnFinished;

        protected override string PageName => TrackingEvents.Reminders.ScreenViews.AddNewReminders;

        private AddNewProductsViewModel ViewModel => GetViewModel<AddNewProductsViewModel>();

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Notifications are moved onto the synchronization context current when the page
            // appears, because the handler presents a page.
            AddToDisposables(ViewModel.ShouldShowFakeLoadingScreen.ObserveOn(SynchronizationContext.Current).Subscribe(_ =>
                PresentSemiTransparentModalPage(new BaseFakeLoadingPage(async () => 
                {
                    // Runs once the fake loading page completes, reporting success before leaving
                    // every modal.
                    addProductsOnFinished?.Invoke(true);
                    await Navigation.UnwindModalStackToRoot();
                },
                Strings.AddNewRemindersFakeLoadingScreenLoadingText1,
                Strings.AddNewRemindersFakeLoadingScreenLoadingText2))));

            AddToDisposables(ViewModel.ShouldClose.Subscribe(async _ =>
            {
                addProductsOnFinished?.Invoke(false);
                await Navigation.UnwindModalStackToRoot();
            }));

            AddToDisposables(ViewModel.ShouldGoBack.Subscribe(_ => Navigation.PopAsync()));
        }

        protected override bool OnBackButtonPressed()
        {
            Navigation.PopModalAsync();

            // Returning true marks the back press as handled, so only the modal pop above happens.
            return true;
        }
    }
}
