/*
 * Runs the quotes tab screen. The page builds a QuotesHomePageViewModel from the chosen policy tab
 * and fetch mode. Each time it appears, it subscribes to the view model's observables and turns
 * every emitted signal into a navigation: opening a URL, showing an error page or starting a
 * quick-quote flow. A gradient over the horizontally scrolling tab strip is restyled by scroll
 * position to show which edges hide more tabs. On iOS the gradient is set up in the constructor
 * and on Android on the first size change, while selecting a tab scrolls it to the centre.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.ErrorPages;
using ZenvaRen.Core.ViewModels.Quotes;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Pages.ErrorPages;
using ZenvaRen.Mobile.Pages.QuickQuote.CarQuickQuote;
using ZenvaRen.Mobile.Pages.QuickQuote.HomeQuickQuote;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace ZenvaRen.Mobile.Pages.Quotes
{
    public partial class QuotesHomePage : BaseAuthenticatedPage, IMainTabbedPage
    {
        private readonly IUserRepository userRepository;

        /// <summary>
        /// Set by InitializeGradient and checked in TabHost_SizeChanged, so on Android the gradient
        /// is built and the scroll handler attached once rather than on every resize.
        /// </summary>
        private bool gradientIsInitialized;

        /// <summary>
        /// Resolves the user repository from the container and forwards to the injectable
        /// constructor with the same tab and fetch defaults.
        /// </summary>
        public QuotesHomePage(PolicyType selectedTab = PolicyType.Car, FetchType fetchType = FetchType.CacheFirst) : this(ZenvaRen.Core.Container.Container.Current.Resolve<IUserRepository>(), selectedTab, fetchType)
        {
        }
        
        public QuotesHomePage(IUserRepository userRepository, PolicyType selectedTab = PolicyType.Car, FetchType fetchType = FetchType.CacheFirst) : base(new QuotesHomePageViewModel(selectedTab, fetchType))
        {
            this.userRepository = userRepository;
            
            // Must run before InitializeGradient, which reads TabHost and tabBarGradientView
            // created here.
            InitializeComponent();

            // iOS initializes the gradient at construction; Android waits for TabHost_SizeChanged
            // instead.
            if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
            {
                InitializeGradient(DeviceInfo.Current.Platform);
            }
        }

        protected override string PageName => TrackingEvents.Quotes.ScreenViews.List;

        private QuotesHomePageViewModel ViewModel => GetViewModel<QuotesHomePageViewModel>();

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // ObserveOn captures the context current in OnAppearing, so handlers navigate on that
            // context; every appearance adds a fresh set of subscriptions to the disposables.
            AddToDisposables(ViewModel.OpenUrl.ObserveOn(SynchronizationContext.Current).Subscribe(async item =>
            {
                await Navigation.OpenUrl(item, PageNavigationType.ModalStack, true);
            }));

            AddToDisposables(ViewModel.ShouldShowInlineError.ObserveOn(SynchronizationContext.Current).Subscribe(async _ =>
            {
                await Navigation.PushAsync(new QuotesInlineErrorPage(new BaseErrorPageViewModel()), false);
            }));
            
            AddToDisposables(ViewModel.ShouldShowLandingPage.ObserveOn(SynchronizationContext.Current).Subscribe(_ =>
            {
                ViewModel.RequestShowLandingPage();
            }));
            
            AddToDisposables(ViewModel.ShouldGetQuickQuote.ObserveOn(SynchronizationContext.Current).Subscribe(async quoteType =>
            {
                // The user is read when the signal arrives, not at subscription. A user with an
                // email goes straight to the request page with that email; anyone else gets the
                // existing-or-new-user selection page inside its own NavigationPage. Policy types
                // other than Car and Home do nothing in either branch.
                var user = userRepository.GetCurrent();
                if (user != null && user.HasEmail())
                {
                    switch (quoteType)
                    {
                        case PolicyType.Car:
                            await Navigation.PushModalAsync(new CarQQRequestPage(user.Email, false, false));
                            break;
                        case PolicyType.Home:
                            await Navigation.PushModalAsync(new HomeQQRequestPage(user.Email, false, false));
                            break;
                    }
                }
                else
                {
                    switch (quoteType)
                    {
                        case PolicyType.Car:
                            await Navigation.PushModalAsync(new NavigationPage(new CarQQPreExistingOrNewUserSelectionPage(false)));
                            break;
                        case PolicyType.Home:
                            await Navigation.PushModalAsync(new NavigationPage(new HomeQQPreExistingOrNewUserSelectionPage(false)));
                            break;
                    }
                }
            }));
            
            AddToDisposables(ViewModel.ShouldShowError.ObserveOn(SynchronizationContext.Current).Subscribe(async webAboutItem =>
            {
                await Navigation.PushSemiTransparentModalAsync(new GenericModalErrorPage(
                    new BaseErrorPageViewModel(webAboutItem: webAboutItem)));
            }));
        }

        private void InitializeGradient(DevicePlatform platform)
        {
            var scrollView = TabHost.Content as ScrollView;
            // Tabs overflow when the content is wider than the visible scroll area. The starting
            // state then fades to black only on the right, from 0.85 to 1, because the strip
            // begins scrolled to the left.
            if (scrollView.Content.Bounds.Width > scrollView.Width)
            {
                var brush = (LinearGradientBrush)tabBarGradientView.Background;
                var stops = new GradientStopCollection
                {
                    new GradientStop(
                        color: (Color)App.Instance.Resources.GetResourceValue("MonoTransparentBlack"),
                        offset: 0.85f),
                    new GradientStop(
                        color: (Color)App.Instance.Resources.GetResourceValue("MonoBlack"),
                        offset: 1),
                };

                brush.GradientStops = stops;
            }
            else
            {
                // With no overflow, iOS keeps a single transparent stop. Other platforms, reached
                // through TabHost_SizeChanged on Android, get an empty brush instead.
                if (platform == DevicePlatform.iOS)
                {
                    var brush = (LinearGradientBrush)tabBarGradientView.Background;
                    var stops = new GradientStopCollection();
                    stops.Add(new GradientStop(
                        color: (Color)App.Instance.Resources.GetResourceValue("MonoTransparentBlack"),
                        offset: 1));
    
                    brush.GradientStops = stops;
                }
                else
                {
                    // Remove the gradient
                    tabBarGradientView.Background = new LinearGradientBrush();
                }
            }

            // Attached only after the first gradient is set, so later scrolls replace the stops
            // built above.
            scrollView.Scrolled += HandleTabScroll;
            gradientIsInitialized = true;
        }

        private void HandleTabScroll(object sender, ScrolledEventArgs e)
        {
            if (!(sender is ScrollView scrollView))
            {
                return;
            }
            
            // max is the farthest horizontal scroll offset. For content 600 wide in a 400-wide
            // view, max is 200.
            double max = scrollView.ContentSize.Width - scrollView.Width;
            
            if (scrollView.Content.Bounds.Width > scrollView.Width)
            {
                double position = e.ScrollX;
                // With max 200 and padding 5, positions strictly between 5 and 195 count as the
                // middle, below 5 as the start and above 195 as the end. Exactly 5 or exactly 195
                // matches no branch and leaves the current gradient as it is.
                var padding = 5;
                
                // 1 Scrolled somewhere in the middle
                // 2 Scrolled to start
                // 3 Scrolled to end
                
                if (position > padding && position < max - padding)
                {
                    // Middle state: black fades to transparent over the first 15% and back to
                    // black over the last 15%, marking hidden tabs on both sides.
                    var brush = (LinearGradientBrush) tabBarGradientView.Background;
                    var stops = new GradientStopCollection();
                    stops.Add(new GradientStop(
                        color: (Color) App.Instance.Resources.GetResourceValue("MonoBlack"),
                        offset: 0));
                    stops.Add(new GradientStop(
                        color: (Color) App.Instance.Resources.GetResourceValue("MonoTransparentBlack"),
                        offset: 0.15f));
                    stops.Add(new GradientStop(
                        color: (Color) App.Instance.Resources.GetResourceValue("MonoTransparentBlack"),
                        offset: 0.85f));
                    stops.Add(new GradientStop(
                        color: (Color) App.Instance.Resources.GetResourceValue("MonoBlack"),
                        offset: 1));

                    brush.GradientStops = stops;
                }
                else if (position < padding)
                {
                    // Start state: only the right edge darkens, since nothing is hidden to the
                    // left.
                    var brush = (LinearGradientBrush) tabBarGradientView.Background;
                    var stops = new GradientStopCollection();
                    stops.Add(new GradientStop(
                        color: (Color) App.Instance.Resources.GetResourceValue("MonoTransparentBlack"),
                        offset: 0.85f));
                    stops.Add(new GradientStop(
                        color: (Color) App.Instance.Resources.GetResourceValue("MonoBlack"),
                        offset: 1));

                    brush.GradientStops = stops;
                }
                else if (position > max - padding)
                {
                    // End state: only the left edge darkens, mirroring the start state.
                    var brush = (LinearGradientBrush) tabBarGradientView.Background;
                    var stops = new GradientStopCollection();
                    stops.Add(new GradientStop(
                        color: (Color) App.Instance.Resources.GetResourceValue("MonoBlack"),
                        offset: 0));
                    stops.Add(new GradientStop(
                        color: (Color) App.Instance.Resources.GetResourceValue("MonoTransparentBlack"),
                        offset: 0.15f));

                    brush.GradientStops = stops;
                }
            }
        }
        
        private async void TabHost_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only to SelectedIndex changes. The tab is looked up by the view model's
            // SelectedIndex and centred without animation.
            if (e.PropertyName == nameof(TabHost.SelectedIndex))
            {
                await (TabHost.Content as ScrollView).ScrollToAsync(TabHost.Tabs[ViewModel.SelectedIndex], ScrollToPosition.Center, false);
            }
        }

        private void TabHost_SizeChanged(object sender, System.EventArgs e)
        {
            // Android-only, one-time gradient setup, triggered when the tab host gets its size.
            if (DeviceInfo.Current.Platform == DevicePlatform.Android && !gradientIsInitialized)
            {
                InitializeGradient(DeviceInfo.Current.Platform);
            }
        }
    }
}
