/*
 * Turns view-model signals into navigation for pages that handle sign-in. Each time the page
 * appears, it subscribes to four view-model streams and runs their handlers on the synchronization
 * context that is current at that moment. A login signal clears the modal or navigation stack,
 * depending on how the page was shown, and may switch to the Home tab before the root page
 * refreshes for the new login state. The other streams show or hide a loading overlay, close the
 * page, and push an error modal.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using Autofac;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.ErrorPages;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Pages.ErrorPages;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Tab = ZenvaRen.Core.Navigation.Tab;

namespace ZenvaRen.Mobile.Pages;

public partial class LoginBasedPage : ScrollingPage
{
    /// <summary>
    /// Records exceptions thrown by navigation pops, so that failures inside the async handlers are
    /// logged and not propagated.
    /// </summary>
    private readonly IAnalyticsService analyticsService;
    /// <summary>
    /// Decides whether the login and close handlers unwind the modal stack or pop the navigation
    /// stack.
    /// </summary>
    private readonly bool isModal;
    /// <summary>
    /// When true, a login signal switches the root page to the Home tab before it adjusts for login
    /// status.
    /// </summary>
    private readonly bool shouldRedirectToHomeOnLogin;
    /// <summary>
    /// Holds the subscriptions made in OnAppearing and is replaced on every appearance.
    /// </summary>
    private CompositeDisposable disposables;

    /// <summary>
    /// Resolves the analytics service from the global container and passes everything else through
    /// unchanged.
    /// </summary>
    public LoginBasedPage(bool isModal, BaseAuthenticationPageViewModel viewmodel, bool shouldRedirectToHomeOnLogin = false)
        : this(Core.Container.Container.Current.Resolve<IAnalyticsService>(), isModal, viewmodel, shouldRedirectToHomeOnLogin)
    {
    }

    public LoginBasedPage(
        IAnalyticsService analyticsService,
        bool isModal,
        BaseAuthenticationPageViewModel viewmodel,
        bool shouldRedirectToHomeOnLogin = false) : base(viewmodel)
    {
        InitializeComponent();

        this.analyticsService = analyticsService;
        this.isModal = isModal;
        this.shouldRedirectToHomeOnLogin = shouldRedirectToHomeOnLogin;
    }

    /// <summary>
    /// Fetched from the base page on every access, not cached.
    /// </summary>
    private BaseAuthenticationPageViewModel ViewModel => GetViewModel<BaseAuthenticationPageViewModel>();

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Disposing the earlier set first keeps repeated appearances from stacking handlers, which
        // would otherwise run each navigation more than once per signal.
        this.disposables?.Dispose();

        // ObserveOn captures SynchronizationContext.Current here, so handlers run on whatever
        // context called OnAppearing.
        this.disposables = new CompositeDisposable
        {
            ViewModel.ShouldHandleLogin
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(async _ =>
                {
                    // A modally shown page clears the whole modal stack without animation. No
                    // individual pops are needed.
                    if (isModal)
                    {
                        await this.Navigation.UnwindModalStackToRoot(false);
                    }
                    else
                    {
                        // The loading overlay may still sit on the modal stack. It is dismissed
                        // first so that the login page under it can then be popped from the
                        // navigation stack.
                        if (this.Navigation.ModalStack.LastOrDefault() is InfiniteLoadingPage)
                        {
                            try
                            {
                                await this.Navigation.PopModalAsync(animated: false);
                            }
                            catch (Exception ex)
                            {
                                this.analyticsService.TrackException(ex);
                            }

                            // The pop happens only when a login page is on top, so another page is
                            // never removed by mistake.
                            if (this.Navigation.NavigationStack.LastOrDefault() is LoginBasedPage)
                            {
                                try
                                {
                                    await this.Navigation.PopAsync(animated: false);
                                }
                                catch (Exception ex)
                                {
                                    this.analyticsService.TrackException(ex);
                                }
                            }
                        }
                        else if (this.Navigation.NavigationStack.LastOrDefault() is LoginBasedPage)
                        {
                            // With no overlay present, only a login page on top is popped.
                            try
                            {
                                await this.Navigation.PopAsync(animated: false);
                            }
                            catch (Exception ex)
                            {
                                this.analyticsService.TrackException(ex);
                            }
                        }
                    }

                    // The tab switch comes before the root adjustment, so the adjustment runs with
                    // Home already selected.
                    if (this.shouldRedirectToHomeOnLogin)
                    {
                        App.RootPage.GoToTab(Tab.Home);
                    }

                    // This runs for every login signal, whichever branch handled the stack.
                    App.RootPage.AdjustRootPagesBasedOnLoginStatus();
                }),

                ViewModel.DisplayLoadingPage
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(async (shouldShowPage) =>
                    {
                        // True presents a new semi-transparent InfiniteLoadingPage. False pops
                        // whatever modal is topmost and logs any failure.
                        if (shouldShowPage)
                        {
                            await this.PresentSemiTransparentModalPage(new InfiniteLoadingPage(), true);
                        }
                        else
                        {
                            try
                            {
                                await this.Navigation.PopModalAsync(animated: false);
                            }
                            catch (Exception ex)
                            {
                                this.analyticsService.TrackException(ex);
                            }
                        }
                    }),

                ViewModel.ShouldClose
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(async _ =>
                    {
                        // Closing a modal page unwinds with animation, unlike the login path. A
                        // pushed page is popped without animation.
                        if (isModal)
                        {
                            await this.Navigation.UnwindModalStackToRoot(animated: true);
                        }
                        else
                        {
                            try
                            {
                                await this.Navigation.PopAsync(animated: false);
                            }
                            catch (Exception ex)
                            {
                                this.analyticsService.TrackException(ex);
                            }
                        }
                    }),

                ViewModel.ShouldShowError
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(async (webAboutItem) => await this.Navigation.PushSemiTransparentModalAsync(
                        new GenericModalErrorPage(new BaseErrorPageViewModel(null, null), null), true)),
        };
    }
}
