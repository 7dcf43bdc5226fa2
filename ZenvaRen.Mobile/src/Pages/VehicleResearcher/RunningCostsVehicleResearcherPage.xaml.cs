/*
 * Shows a vehicle's running costs and turns the view model's observable signals into navigation
 * and UI actions. The constructor gives the vehicle to the view model. Each OnAppearing records
 * the calculation type for analytics and subscribes to the view model's streams: close, section
 * switch, URL opening, quote and retry. A retry shows a polling modal, then listens to the retry's
 * result stream, which ends in a success state, an error page or a pop. A captured variable holds
 * the current result subscription, so only the latest retry drives the polling page.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.RunningCostsCalculator;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.VehicleResearcher;
using ZenvaRen.Mobile.Extensions;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using static ZenvaRen.Core.Analytics.TrackingEvents;
using RunningCosts = ZenvaRen.Core.Analytics.TrackingEvents.RunningCosts;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher
{
    public partial class RunningCostsVehicleResearcherPage : ScrollingPage
    {
        /// <summary>
        /// Used only when a retry fails and the retry parameters ask for an error page.
        /// </summary>
        private readonly IFactory<Page, ErrorPageRequest<string>> errorPageFactory;

        /// <summary>
        /// The view model's vehicle view model is built here from the given vehicle, so OnAppearing
        /// can read VehicleViewModel and its RunningCosts.
        /// </summary>
        public RunningCostsVehicleResearcherPage(Vehicle vehicle, IFactory<Page, ErrorPageRequest<string>> errorPageFactory) : base(typeof(RunningCostsVehicleResearcherViewModel))
        {
            this.errorPageFactory = errorPageFactory;

            InitializeComponent();

            this.ViewModel.CreateVehicleViewModel(vehicle);
        }

        /// <summary>
        /// Resolves the error page factory from the global container.
        /// </summary>
        public RunningCostsVehicleResearcherPage(Vehicle vehicle)
            : this(vehicle, Container.Current.Resolve<IFactory<Page, ErrorPageRequest<string>>>())
        {
        }

        protected override string PageName => RunningCosts.ScreenViews.RunningCostsDetailsPage;

        RunningCostsVehicleResearcherViewModel ViewModel => GetViewModel<RunningCostsVehicleResearcherViewModel>();

        /// <summary>
        /// The calculation type is set before base.OnAppearing runs. MonthlyMileage maps to
        /// PerMonth and every other type maps to PerYear. When RunningCosts is null, the property
        /// is not set.
        /// </summary>
        protected override void OnAppearing()
        {
            if (this.ViewModel.VehicleViewModel.RunningCosts != null)
            {
                var calculationType = ViewModel.VehicleViewModel.RunningCosts.RunningCostsCalculationType == RunningCostsCalculationType.MonthlyMileage
                        ? RunningCosts.EventProperties.PerMonth
                        : RunningCosts.EventProperties.PerYear;

                AnalyticsProperties[RunningCosts.EventProperties.CalculationType] = calculationType;
            }

            base.OnAppearing();

            this.AddToDisposables(this.ViewModel.ShouldClose.Subscribe(_ =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Navigation.PopModalAsync();
                });
            }));

            // For VehicleValuation, the history page is pushed without animation and this page is
            // then removed, so going back skips this page. Any other section scrolls this page
            // back to the top.
            this.AddToDisposables(ViewModel.ShouldSwitchVehicleResearcherSection.Subscribe((VehicleResearcherSection vehicleResearcherSection) =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    switch (vehicleResearcherSection)
                    {
                        case VehicleResearcherSection.VehicleValuation:
                            await Navigation.PushAsync(new VehicleHistoryVehicleResearcherPage(ViewModel.VehicleViewModel.ConvertToModel()), false);
                            Navigation.RemovePage(this);
                            break;
                        default:
                            this.ScrollView.ScrollToAsync(0, 0, true);
                            break;
                    }
                });
            }));

            // SynchronizationContext.Current is captured when OnAppearing subscribes, so the
            // handler runs on that context.
            this.AddToDisposables(this.ViewModel.OpenUrl
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe(async (item) =>
               {
                   await this.Navigation.OpenUrl(item);
               }));

            this.AddToDisposables(this.ViewModel.GetQuote
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(async reg =>
                {
                    // When RootPage is null, there is no page to request the quote from.
                    await (App.RootPage?.TryGetQuote(reg) ?? Task.CompletedTask);
                }));

            // This variable is local to this OnAppearing call but shared by every retry emission.
            IDisposable monitorableResult = null;

            this.AddToDisposables(
                this.ViewModel.IsRetrying
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(async (RunningCostsRetryParameters retryParameters) =>
                    {
                        // Disposing the previous result subscription stops an older retry's result
                        // from acting on the new polling page.
                        monitorableResult?.Dispose();

                        // If ProgressMessages is null, the monitorable's own Message is shown
                        // instead.
                        var pollingPage = new PollingPage(retryParameters.Monitorable.Progress,
                                    retryParameters.ProgressMessages ?? retryParameters.Monitorable.Message,
                                    retryParameters.InProgressAnalyticsPageName);

                        await this.Navigation.PushSemiTransparentModalAsync(new NavigationPage(pollingPage), true);

                        monitorableResult = retryParameters.Monitorable.Result
                        .ObserveOn(SynchronizationContext.Current)
                        .Subscribe(async (RunningCostsAnnualMileageUpdateResult result) =>
                        {
                            // Handlers act only while the polling modal is still showing, so a
                            // result that arrives after it has been dismissed pops nothing.
                            if (pollingPage.IsModalShowing())
                            {
                                // A null result skips the success state and only pops the polling
                                // page.
                                if (result != null)
                                {
                                    await pollingPage.ActivateSuccessStateAndPauseMomentarily(retryParameters.SuccessMessage);
                                }

                                await this.PopPollingPage();
                            }
                        }, async (Exception exception) =>
                        {
                            if (pollingPage.IsModalShowing())
                            {
                                // The error page is pushed on the polling page's own navigation
                                // and carries the payload's registration. Otherwise the polling
                                // page is simply popped.
                                if (retryParameters.ShouldShowErrorPage)
                                {
                                    var errorPage = this.errorPageFactory.Create(new ErrorPageRequest<string>(exception, this, retryParameters.Payload.VehicleRegistration));
                                    await pollingPage.Navigation.PushTransparentAsync(errorPage);
                                }
                                else
                                {
                                    await this.PopPollingPage();
                                }
                            }
                        });
                    }));
        }

        /// <summary>
        /// Returning true marks the press as handled, so the default back navigation does not run
        /// and closing is left to CloseCommand.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            this.ViewModel.CloseCommand.Execute(null);
            return true;
        }
    }
}
