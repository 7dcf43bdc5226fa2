/*
 * Hosts the settings screen, either as a modal with its own nav bar or inside the tabbed shell,
 * and turns the view model's observable signals into UI actions. The constructor records an
 * analytics property before building the view. Each time the page appears, it subscribes to the
 * sign-out, about-item, notification-prompt, close, share, sign-out-failure and sample-component
 * streams. All but the sign-out subscription go through AddToDisposables.
 */
using System.Reactive;
using System.Reactive.Linq;
using ZenvaRen.Core;
using ZenvaRen.Core.Models;
using ZenvaRen.Mobile.Pages;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.ViewModels.Settings;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Services;
using ZenvaRen.Mobile.Pages.Samples;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Device = Microsoft.Maui.Controls.Device;
using Tab = ZenvaRen.Core.Navigation.Tab;

namespace ZenvaRen.Mobile.Pages
{
    public partial class SettingsPage : LoginBasedPage, IMainTabbedPage
    {
        /// <summary>
        /// Kept apart from the other subscriptions so each appearance can dispose the previous
        /// sign-out handler before adding a new one, rather than stacking them.
        /// </summary>
        private IDisposable signOutDisposable;

        public SettingsPage(bool isModal) : base(isModal, Container.Current.Resolve<SettingsViewModel>(), true)
        {
            SetupAnalyticsProperties();

            InitializeComponent();

            // Exactly one nav bar is shown: the modal bar when presented modally, the standard bar
            // otherwise.
            ModalNavBar.IsVisible = isModal;
            StandardNavbar.IsVisible = !isModal;
        }

        #region IPageAnalyticsProperties
        protected override string PageName => TrackingEvents.Settings.ScreenViews.Settings;
        #endregion

        private SettingsViewModel ViewModel => GetViewModel<SettingsViewModel>();

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            signOutDisposable?.Dispose();
            signOutDisposable = null;
            // On sign-out, work runs on the main thread after a short delay: the root page handles
            // sign-out, a login page is pushed modally without animation, and the root switches to
            // the Feed tab.
            signOutDisposable = ViewModel.SignOut.Subscribe(_ => MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Task.Delay(10);
                await App.RootPage.OnSignOut();
                await Navigation.PushModalAsync(new NavigationPage(new LoginBasedPage(true, Container.Current.Resolve<BaseAuthenticationPageViewModel>(), false)), false);
                App.RootPage.GoToTab(Tab.Feed);
            }));

            AddToDisposables(ViewModel.SelectedAboutItem.ObserveOn(SynchronizationContext.Current)
                .Subscribe(item =>
                {
                    // Only web about items lead anywhere, opened as a URL on the modal stack;
                    // other item types are ignored.
                    if (item is WebAboutItem webItem)
                    {
                        Navigation.OpenUrl(webItem, PageNavigationType.ModalStack, true);
                    }
                }));

            AddToDisposables(ViewModel.ShouldAskForNavigationToSystemNotifications.ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ => NotificationsPermissionAlert()));

            // This stream is not observed on the synchronization context, so the pop is marshalled
            // to the main thread explicitly.
            AddToDisposables(ViewModel.ShouldClose
                .Subscribe(_ => Device.BeginInvokeOnMainThread(() => Navigation.PopModalAsync())));

            AddToDisposables(ViewModel.ShouldShareApp
                .Subscribe(uri => Share.RequestAsync(new ShareTextRequest
                {
                    Uri = uri.ToString(),
                    Subject = Strings.AppShareButtonTextDescrpiton,
                    Text = Strings.AppShareButtonTextDescrpiton
                })));

            AddToDisposables(ViewModel.UnableToSignOut
                .Subscribe(_ => DisplayAlert(Strings.UnableToSignOutAlertTitle, Strings.UnableToSignOutAlertMessage, Strings.UnableToSignOutAlertCommand)));

            AddToDisposables(ViewModel.ShouldNavigateToSampleComponents.ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ => Navigation.PushAsync(new SampleComponentsPage())));
        }

        private async Task NotificationsPermissionAlert()
        {
            // A true result means the positive response was chosen and system notification
            // settings open; otherwise the view model is told the dialog was dismissed.
            if (await DisplayAlert(Strings.NotificationPermissionAlertTitle, Strings.NotificationPermissionAlertSubtitle,
                    Strings.NotificationPermissionAlertPositiveResponse, Strings.NotificationPermissionAlertNegativeResponse))
            {
                ViewModel.NavigateToSystemNotificationsCommand.Execute(null);
            }
            else
            {
                ViewModel.SystemNotificationsDialogDismissedCommand.Execute(null);
            }
        }

        private void SetupAnalyticsProperties()
        {
            // The property is On when the app config allows marketing notifications and Off
            // otherwise.
            AnalyticsProperties.Add(TrackingEvents.Settings.EventProperties.MarketingToggle, Container.Current.Resolve<IAppConfig>().MarketingNotificationsAllowed 
                ? TrackingEvents.GeneralEventProperties.On : TrackingEvents.GeneralEventProperties.Off);
        }
    }
}
