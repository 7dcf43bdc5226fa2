/*
 * Closes the current modal page, then pushes an onboarding products page that reports completion
 * back to this same handler.
 */
using Microsoft.Maui.Controls;
using ZenvaRen.Core;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.ViewModels.Onboarding;
using ZenvaRen.Mobile.Pages.MyProducts;
using ZenvaRen.Mobile.Views.Common;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Views;

namespace ZenvaRen.Mobile.Pages.Onboarding
{
    public partial class OnboardingPage : BaseContentPage
    {
        private async void addProductsOnFinished(AddNewProductCategoryViewModel? addNewProductCategoryViewModel)
        {
            // The modal is fully dismissed before the next push starts.
            await base.Navigation.PopModalAsync();

            // Passing this method as the finish callback makes each completion repeat the cycle.
            await base.Navigation.PushAsync(new AddNewProductsPage(AddNewProductsSource.Onboarding, addProductsOnFinished));
        }
    }
}
