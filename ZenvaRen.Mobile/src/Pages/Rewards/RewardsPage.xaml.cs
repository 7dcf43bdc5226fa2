/*
 * Rewards tab page: it resolves its view model from the container and, on each reappearance,
 * subscribes to the view model's request to open a rewards webpage, then opens that URL on the
 * modal stack. The constructor calls OnReappearing itself, so the subscription exists before the
 * first reappearance.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.ViewModels.Rewards;
using ZenvaRen.Mobile.Extensions;
using UiComponents = ZenvaRen.Mobile.UIComponents;
using Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.ApplicationModel;
using ZenvaRen.Core.Container;


namespace ZenvaRen.Mobile.Pages.Rewards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsPage : LoginBasedPage, IMainTabbedPage
    {
        public RewardsPage() : base(isModal: false, viewmodel: Container.Current.Resolve<RewardsPageViewModel>(), shouldRedirectToHomeOnLogin: false)
        {
            InitializeComponent();

            // Runs after InitializeComponent so the base setup and the subscription operate on a
            // built page.
            OnReappearing();
        }

        protected override string PageName => TrackingEvents.Rewards.ScreenViews.Rewards;

        private RewardsPageViewModel ViewModel => GetViewModel<RewardsPageViewModel>();

        protected override void OnReappearing()
        {
            base.OnReappearing();

            // The subscription goes through AddToDisposables so it is released along with the
            // page's other disposables.
            AddToDisposables(ViewModel.ShouldOpenRewardsWebpage.ObserveOn(SynchronizationContext.Current).Subscribe(webAboutItem =>
            {
                // Navigation is queued onto the main thread, since the observer may run on
                // whatever context was current.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.OpenUrl(webAboutItem, Extensions.PageNavigationType.ModalStack, true);
                });
            }));
        }
    }
}
