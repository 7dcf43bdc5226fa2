/*
 * Shows the wrong-vehicle-type error screen and lets the caller decide what gets saved. The
 * constructor gives the view model the registration, the expected policy type and the current one,
 * and keeps two save callbacks. Each time the page appears, it subscribes to the view model's two
 * observables and runs the matching callback when either emits.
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
    public partial class VehicleProductIncorrectTypeErrorPage : BaseContentPage
    {
        private readonly Action saveAsCorrectType;
        private readonly Action saveAsIncorrectType;

        public VehicleProductIncorrectTypeErrorPage(string registration, 
            PolicyType expectedType,
            PolicyType currentType,
            Action saveAsCorrectType, 
            Action saveAsIncorrectType)
            :base(typeof(VehicleProductIncorrectTypeErrorPageViewModel))
        {
            // The base constructor was given this view model type, so the cast matches. All three
            // values are set before InitializeComponent loads the XAML.
            var vm = GetViewModel<VehicleProductIncorrectTypeErrorPageViewModel>();
            vm.ExpectedType = expectedType;
            vm.CurrentType = currentType;
            vm.Registration = registration;
            this.saveAsCorrectType = saveAsCorrectType;
            this.saveAsIncorrectType = saveAsIncorrectType;
            InitializeComponent();
        }

        protected override string PageName => TrackingEvents.Reminders.ScreenViews.VehicleReminderIncorrectTypeError;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var vm = GetViewModel<VehicleProductIncorrectTypeErrorPageViewModel>();
            // Each emission runs its callback without using the emitted value. Both subscriptions
            // are made again on every appearance and are registered with the base page's
            // disposables.
            AddToDisposables(
                vm.ShouldSaveAsIncorrectType.
                    Subscribe(_ => saveAsIncorrectType()));
            AddToDisposables(
                vm.ShouldSaveAsCorrectType.
                    Subscribe(_ => saveAsCorrectType()));
        }
    }
}
