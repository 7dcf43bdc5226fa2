/*
 * Holds the page's title and skip-button bindable properties, and the modal handlers for closing
 * and for swapping a failed polling page for a vehicle error page.
 */
using System;
using Microsoft.Maui.Controls;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.ViewModels;

namespace ZenvaRen.Mobile.Pages.MyProducts;

public partial class BaseProductInformationPage : ScrollingPage
{
    private static readonly BindableProperty ShowSkipButtonProperty =
       BindableProperty.Create(nameof(ShowSkipButton), typeof(bool), typeof(BaseProductInformationPage), null, BindingMode.OneWay);

    private static readonly BindableProperty NavigationBarTitleProperty =
       BindableProperty.Create(nameof(NavigationBarTitle), typeof(string), typeof(BaseProductInformationPage), null, BindingMode.OneWay);

    private async void OnCloseButtonTapped()
    {
        await Navigation.PopModalAsync();
    }

    private async void PollingPage_OnError(ProductQuestionMonitorableParameters parameters, PollingPage pollingPage, Action retryPolling)
    {
        // For any other view model nothing happens, so the polling page stays open.
        if (parameters.ProductViewModel is VehicleProductBaseViewModel vw)
        {
            // The polling modal is removed without animation first, so the error page replaces it
            // rather than stacking above it.
            await pollingPage.Navigation.PopModalAsync(false);

            // The error page gets the retry action and the close handler, which pops the top
            // modal.
            var vehiclePage = new VehicleProductApiErrorPage(vw.Registration.Value, retryPolling, OnCloseButtonTapped);

            await PresentSemiTransparentModalPage(vehiclePage, false);
        }
    }
}
