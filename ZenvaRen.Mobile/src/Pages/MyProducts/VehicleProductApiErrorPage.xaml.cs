/*
 * Shows the vehicle API error screen for one registration and passes the user's choice back to the
 * caller. The constructor puts the registration on the view model and keeps two callbacks. Each
 * time the page appears, it subscribes to the view model's two observables and runs the matching
 * callback when either one emits.
 */
using System;
using System.IO.IsolatedStorage;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.MyProducts;

namespace ZenvaRen.Mobile.Pages.MyProducts
{
    public partial class VehicleProductApiErrorPage : BaseContentPage
    {
        
        private readonly Action continueWithSave;
        private readonly Action searchAgain;

        public VehicleProductApiErrorPage(string registration, Action continueWithSave, Action searchAgain) : base(typeof(VehicleProductApiErrorPageViewModel))
        {
            // The base page was built with this view model type, so this cast matches; the
            // registration is set before the XAML is loaded.
            GetViewModel<VehicleProductApiErrorPageViewModel>().Registration = registration;
            this.continueWithSave = continueWithSave;
            this.searchAgain = searchAgain;
            InitializeComponent();
        }

        protected override string PageName => TrackingEvents.Reminders.ScreenViews.VehicleReminderApiError;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var vm = GetViewModel<VehicleProductApiErrorPageViewModel>();
            // The emitted value is ignored, since an emission alone triggers the callback. New
            // subscriptions are made on each appearance and are handed to the base page's
            // disposables.
            AddToDisposables(
                vm.ShouldContinueWithSave.
                    Subscribe(_ => continueWithSave()));
            AddToDisposables(
                vm.ShouldSearchAgain.
                    Subscribe(_ => searchAgain()));
        }
    }
}
