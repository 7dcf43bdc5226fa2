/*
 * Shows a product-information step, wrapping the given product view model in an
 * AddProductInformationViewModel and turning its observable signals into navigation. Each time the
 * page appears, it subscribes to three streams and passes each subscription to AddToDisposables. A
 * close-with-confirmation signal opens a confirmation modal, a close-with-save signal opens a
 * loading modal that afterwards unwinds the modal stack, and a go-back signal pops this page. The
 * hardware back button is sent to the view model's previous-step command instead.
 */
using System;
using CommunityToolkit.Maui.Core.Extensions;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Extensions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;

namespace ZenvaRen.Mobile.Pages.MyProducts;

public class AddProductInformationPage : BaseProductInformationPage
{
    public AddProductInformationPage(ProductBaseViewModel productBaseViewModel) : base(new AddProductInformationViewModel(productBaseViewModel))
    {
        ShowSkipButton = true;
        NavigationBarTitle = ViewModel.ProductViewModel.DisplayValue;
    }

    protected override string PageName => TrackingEvents.Reminders.ScreenViews.AddNewReminder;

    private AddProductInformationViewModel ViewModel => GetViewModel<AddProductInformationViewModel>();

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // The first callback unwinds every modal back to the root, while the second pops only the
        // confirmation modal.
        AddToDisposables(ViewModel.CloseWithConfirmation.Subscribe(_ => PresentSemiTransparentModalPage(new ProductInformationCloseConfirmationPage(
        async () => { await Navigation.UnwindModalStackToRoot(animated: true); },
        () => Navigation.PopModalAsync(),
                  TrackingEvents.Reminders.ScreenViews.AddReminderInformationCloseConfirmation,
                  Strings.AddReminderInformationCancellationConfirmationPageTitle,
                  string.Empty,
                  Strings.AddReminderInformationCancellationConfirmationPageYesCta,
                  Strings.AddReminderInformationCancellationConfirmationPageNoCta),
            true)));

        AddToDisposables(ViewModel.CloseWithSaveAnimation.Subscribe(parameters => PresentSemiTransparentModalPage(new BaseFakeLoadingPage(
            () =>
            {
                Dispatcher.Dispatch(async () => await Navigation.UnwindModalStackToRoot(animated: true));
            },
            parameters.LoadingAndCompletedText.Item1,
            parameters.LoadingAndCompletedText.Item2,
            null),
            parameters.ShouldAnimate)));

        AddToDisposables(ViewModel.ShouldGoBack.Subscribe(_ => Navigation.PopAsync(false)));
    }

    protected override bool OnBackButtonPressed()
    {
        ViewModel.PreviousStepCommand.Execute(null);
        // Returning true stops the default back navigation, so the page is left only when the view
        // model emits ShouldGoBack.
        return true;
    }
}
