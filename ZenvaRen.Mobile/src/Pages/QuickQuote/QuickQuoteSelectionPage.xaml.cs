/*
 * Lets the user choose a quick quote type and routes them to the matching quick quote page. A
 * signed-in user goes straight to a request page when the previous-quote counts cached from an
 * earlier fetch already justify it. Otherwise a polling modal fetches those counts, stores them,
 * and then pushes either a request page or a no-previous-quotes page. A user who is not signed in
 * gets a selection page for new or existing users instead. The subscriptions that drive this are
 * created each time the page appears and kept in the page's disposables.
 */
namespace ZenvaRen.Mobile.Pages.QuickQuote;

using System;
using System.Reactive.Linq;
using System.Threading;

using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.QuickQuote;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.ErrorPages;
using ZenvaRen.Core.ViewModels.QuickQuote;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Pages.ErrorPages;
using ZenvaRen.Mobile.Pages.QuickQuote.CarQuickQuote;
using ZenvaRen.Mobile.Pages.QuickQuote.HomeQuickQuote;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

public partial class QuickQuoteSelectionPage : ScrollingPage
{
    /// <summary>
    /// Supplies the monitorable that fetches quote results; this page only ever asks it for key 0.
    /// </summary>
    private readonly IMonitorableFactory<int, QuoteResults> quoteResultsMonitorableFactory;
    private readonly IUserRepository userRepository;
    private readonly IAuthenticationService authenticationService;

    /// <summary>
    /// These counts come from the last successful fetch and start at zero, so a first tap by a
    /// signed-in user always takes the polling path.
    /// </summary>
    private int carResultCount;
    private int homeResultCount;
    private int vanResultCount;

    /// <summary>
    /// Resolves the three dependencies from the shared container and hands them to the injecting
    /// constructor.
    /// </summary>
    public QuickQuoteSelectionPage()
        : this(
            Container.Current.Resolve<IMonitorableFactory<int, QuoteResults>>(),
            Container.Current.Resolve<IUserRepository>(),
            Container.Current.Resolve<IAuthenticationService>())
    {
    }

    /// <summary>
    /// The base receives the view model type, and the ViewModel property below fetches an instance
    /// of that same type.
    /// </summary>
    public QuickQuoteSelectionPage(
        IMonitorableFactory<int, QuoteResults> quoteResultsMonitorableFactory,
        IUserRepository userRepository,
        IAuthenticationService authenticationService)
        : base(typeof(QuickQuoteSelectionPageViewModel))
    {
        this.quoteResultsMonitorableFactory = quoteResultsMonitorableFactory;
        this.userRepository = userRepository;
        this.authenticationService = authenticationService;

        // Runs after the fields are assigned.
        this.InitializeComponent();
    }

    protected override string PageName => TrackingEvents.QuickQuote.ScreenViews.QuickQuoteTypeSelection;

    private QuickQuoteSelectionPageViewModel ViewModel => this.GetViewModel<QuickQuoteSelectionPageViewModel>();

    /// <summary>
    /// Every appearance subscribes again, so each subscription is registered with AddToDisposables
    /// rather than held in a field.
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // SynchronizationContext.Current is captured at subscription time in OnAppearing, so the
        // modal pop is marshalled back to that context.
        this.AddToDisposables(this.ViewModel.ShouldClose.ObserveOn(SynchronizationContext.Current).
            Subscribe(
                async _ => await this.Navigation.PopModalAsync()));

        this.AddToDisposables(this.ViewModel.ShouldGetQuote.ObserveOn(SynchronizationContext.Current).
            Subscribe(
                async quoteType =>
                {
                    User? user = this.userRepository.GetCurrent();

                    // Signed in here means a current user with an email plus an unexpired
                    // authentication result; failing any of the three sends the user down the
                    // new-or-existing selection path.
                    if (user is not null && user.HasEmail() && this.authenticationService.HasUnexpiredAuthenticationResult())
                    {
                        // The rules differ by type: Car only counts car results, while Home
                        // accepts any of the three counts. For example, with car 0 and home 2 a
                        // Home tap navigates directly but a Car tap polls again.
                        if (quoteType == PolicyType.Car && this.carResultCount > 0)
                        {
                            await this.Navigation.PushAsync(new CarQQRequestPage(user.Email, includeBackNavigationalArrow: false, shouldShowResult: true));
                        }
                        else if (quoteType == PolicyType.Home && (this.carResultCount > 0 || this.homeResultCount > 0 || this.vanResultCount > 0))
                        {
                            await this.Navigation.PushAsync(new HomeQQRequestPage(user.Email, includeBackNavigationalArrow: false, shouldShowResult: true));
                        }
                        else
                        {
                            // This is reached when the cached counts do not allow a shortcut,
                            // including every first tap.
                            IMonitorable<QuoteResults> getQuoteResultsMonitorable =
                                quoteResultsMonitorableFactory.GetOrCreate(0);

                            // The Android back button is allowed, so the user can close this modal
                            // before the results arrive.
                            PollingPage pollingPage = new(
                                progress: getQuoteResultsMonitorable.Progress,
                                message: getQuoteResultsMonitorable.Message,
                                analyticsPageName: TrackingEvents.QuickQuote.ScreenViews.FetchingUserDetails,
                                shouldAllowAndroidBackButton: true);

                            // Navigation waits until the results have arrived and the polling page
                            // has reported a full spinner rotation, so the progress screen never
                            // just flickers. CombineLatest can emit again on a later rotation, but
                            // only the first emission runs the handler below.
                            getQuoteResultsMonitorable.Result.
                                ObserveOn(SynchronizationContext.Current).
                                CombineLatest(
                                    pollingPage.FullSpinnerRoationComplete,
                                    (quoteResults, _) => quoteResults).
                                Take(1).
                                ObserveOn(SynchronizationContext.Current).
                                Subscribe(
                                    async result =>
                                    {
                                        // If the result is null or the polling modal has already
                                        // been closed, no page is pushed and the cached counts
                                        // stay unchanged, but the polling page is still popped
                                        // below.
                                        if (result is not null && pollingPage.IsModalShowing())
                                        {
                                            // These assignments let later taps on this page
                                            // instance skip polling.
                                            this.carResultCount = result.CarQuoteTotalResultsCount;
                                            this.homeResultCount = result.HomeQuoteTotalResultsCount;
                                            this.vanResultCount = result.VanQuoteTotalResultsCount;

                                            // A quote type other than Car or Home matches no case,
                                            // so only the pop below runs.
                                            switch (quoteType)
                                            {
                                                case PolicyType.Car:
                                                    if (this.carResultCount > 0)
                                                    {
                                                        await this.Navigation.PushAsync(new CarQQRequestPage(user.Email,
                                                            includeBackNavigationalArrow: false,
                                                            shouldShowResult: true));
                                                    }
                                                    else
                                                    {
                                                        await this.Navigation.PushAsync(new CarQQNoPreviousQuotesPage());
                                                    }
                                                    break;
                                                case PolicyType.Home:
                                                    // This repeats the shortcut rule above using the
                                                    // fresh counts. With car 0, home 0 and van 1 it
                                                    // shows the request page, not the no-previous-quotes
                                                    // page.
                                                    if (this.homeResultCount > 0 || this.carResultCount > 0 || this.vanResultCount > 0)
                                                    {
                                                        await this.Navigation.PushAsync(new HomeQQRequestPage(user.Email,
                                                            includeBackNavigationalArrow: false, shouldShowResult: true));
                                                    }
                                                    else
                                                    {
                                                        await this.Navigation.PushAsync(new HomeQQNoPreviousQuotesPage());
                                                    }

                                                    break;
                                            }
                                        }

                                        // This runs whether or not a page was pushed above.
                                        await this.PopPollingPage();
                                    },
                                    async exception =>
                                    {
                                        // On failure the counts are not updated, and the error
                                        // page goes on top of the polling page only while that
                                        // modal is still shown.
                                        if (pollingPage.IsModalShowing())
                                        {
                                            await pollingPage.Navigation.PushTransparentAsync(
                                                new GenericModalErrorPage(
                                                    new BaseErrorPageViewModel()));
                                        }
                                    });

                            // The results subscription is wired before the modal is shown.
                            // Wrapping the polling page in a NavigationPage gives it the
                            // navigation stack that the error handler pushes onto.
                            await this.Navigation.PushSemiTransparentModalAsync(new NavigationPage(pollingPage));
                        }
                    }
                    else
                    {
                        // The true argument is passed the same way to both selection pages. A
                        // quote type other than Car or Home falls through without navigating.
                        switch (quoteType)
                        {
                            case PolicyType.Car:
                                await this.Navigation.PushAsync(new CarQQPreExistingOrNewUserSelectionPage(true));
                                break;
                            case PolicyType.Home:
                                await this.Navigation.PushAsync(new HomeQQPreExistingOrNewUserSelectionPage(true));
                                break;
                        }
                    }
                }));
    }
}
