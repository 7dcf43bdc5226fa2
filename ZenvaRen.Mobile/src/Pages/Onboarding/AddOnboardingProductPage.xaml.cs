/*
 * Runs the onboarding step where the user picks products to add reminders for, with a view model
 * built from the supplied product cards. Each time the page appears it subscribes to two
 * view-model streams and registers both subscriptions for disposal. One stream decides the next
 * screen, sometimes behind a loading modal. The other shows a polling modal for a monitorable task
 * and then calls its completion callback.
 */
using System.Reactive.Linq;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.ViewModels.Onboarding;
using ZenvaRen.Core.ViewModels.Onboarding.OnboardingProductCardViewModels;
using ZenvaRen.Mobile.Converters;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Pages.MyProducts;
using ZenvaRen.Mobile.UIComponents.Brand;
using Tab = ZenvaRen.Core.Navigation.Tab;

namespace ZenvaRen.Mobile.Pages.Onboarding;

public partial class AddOnboardingProductPage : ScrollingPage
{
    /// <summary>
    /// Not invoked here; it is passed unchanged to each AddNewProductsPage this page pushes.
    /// </summary>
    private readonly Action<bool> addProductsOnFinished;
    private readonly IAnalyticsService analyticsService;

    public AddOnboardingProductPage(List<OnboardingProductCardViewModel> productCards,
        Action<bool> addProductsOnFinished) : base(new AddOnboardingProductViewModel(productCards))
    {
        InitializeComponent();
        this.addProductsOnFinished = addProductsOnFinished;
    }

    private AddOnboardingProductViewModel ViewModel => GetViewModel<AddOnboardingProductViewModel>();

    protected override string PageName { get; } = TrackingEvents.PersonalisedOnboarding.ScreenViews.AddProductReminder;

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // ObserveOn uses the context captured when the page appears, so the navigation below runs
        // on that context.
        AddToDisposables(ViewModel.ShouldShowAddProductsPage
            .ObserveOn(SynchronizationContext.Current!)
            .Subscribe(async onboardingResult =>
            {
                // If, say, two policy types were added, the result goes through the loading modal,
                // which is handed CreatePoliciesFunction. With none added, the same
                // skip-or-continue choice is made directly.
                if (onboardingResult.PolicyTypesAdded.Count > 0)
                    await PresentSemiTransparentModalPage(new BaseFakeLoadingPage(async () =>
                    {
                        // Skipping sends the user to the Home tab; otherwise the added types go to
                        // the next page.
                        if (onboardingResult.UserSkippedRemainingProducts)
                        {
                            App.RootPage.GoToTab(Tab.Home);
                            await Navigation.PopModalAsync();
                        }
                        else
                        {
                            await Navigation.PushAsync(
                                new AddNewProductsPage(AddNewProductsSource.AddProductsPage,
                                    addProductsOnFinished,
                                    onboardingResult.PolicyTypesAdded));
                        }

                        await Navigation.PopModalAsync();
                    }, Strings.AddNewRemindersFakeLoadingScreenLoadingText1,
                        Strings.AddNewRemindersFakeLoadingScreenLoadingText2,
                        onboardingResult.CreatePoliciesFunction), true);
                else if (onboardingResult.UserSkippedRemainingProducts)
                {
                    App.RootPage.GoToTab(Tab.Home);
                    await Navigation.PopModalAsync();
                }
                else
                {
                    await Navigation.PushAsync(
                        new AddNewProductsPage(AddNewProductsSource.AddProductsPage,
                            addProductsOnFinished,
                            onboardingResult.PolicyTypesAdded));
                }
            }));

        AddToDisposables(ViewModel.ShouldPerformMonitorable.Subscribe(async parameters =>
        {
            if (parameters != null)
            {
                var pollingPage = new PollingPage(parameters.Monitorable.Progress, parameters.Monitorable.Message);

                await PresentSemiTransparentModalPage(pollingPage, true);

                // Only the error and completion callbacks act; emitted values are ignored.
                parameters.Monitorable.Result
                    .ObserveOn(SynchronizationContext.Current!)
                    .Subscribe(value => { },
                        async e =>
                        {
                            // On error the modal closes without animation and OnComplete still
                            // runs, so the flow continues either way.
                            await Navigation.PopModalAsync(false);
                            parameters.OnComplete();
                        },
                        () =>
                        {
                            // The success state is shown only while the polling modal is still on
                            // screen, and only after the spinner finishes a full rotation.
                            if (pollingPage.IsModalShowing())
                                AddToDisposables(pollingPage.FullSpinnerRoationComplete
                                    .ObserveOn(SynchronizationContext.Current!).Subscribe(async spinnerRotationComplete =>
                                    {
                                        await pollingPage.ActivateSuccessStateAndPauseMomentarily(
                                            parameters.SuccessMessage);
                                        await Navigation.PopModalAsync();
                                        // Android gets a 10 millisecond pause between dismissing
                                        // the modal and calling OnComplete.
                                        if (DeviceInfo.Platform == DevicePlatform.Android)
                                            await Task.Delay(10);

                                        parameters.OnComplete();
                                    }));
                        });
            }
        }));
    }

    /// <summary>
    /// Returning true marks the press as handled, so the default back navigation is skipped. The
    /// modal pop is started but not awaited.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        Navigation.PopModalAsync();
        return true;
    }
}
