// The names OnboardingPage.OnAppearing uses for the recent quotes it finds, joined to the SDK's
// response, the app's analytics, tabs and policy types.
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.Mapping
{
    public static class ProductMapper
    {
        public static string ToBrazeString(PolicyType productType) => productType.ToString().ToLowerInvariant();

        extension(AllRecentQuoteResponse response)
        {
            public MotorActivity MotorQuote => response.MotorMultiQuoteResponse?.Activities?.FirstOrDefault();
            public HomeActivity HomeQuote => response.HomeMultiQuoteResponse?.Activities?.FirstOrDefault();
            public MotorbikeActivity MotorbikeQuote => response.MotorbikeMultiQuoteResponse?.Activities?.FirstOrDefault();
            public TravelActivity TravelQuote => response.TravelMultiQuoteResponse?.Activities?.FirstOrDefault();
            public PetActivity PetQuote => response.PetMultiQuoteResponse?.Activities?.FirstOrDefault();
            public VanActivity VanQuote => response.VanMultiQuoteResponse?.Activities?.FirstOrDefault();

            public bool HasQuotes => response.MotorQuote != null || response.HomeQuote != null || response.MotorbikeQuote != null
                || response.TravelQuote != null || response.PetQuote != null || response.VanQuote != null;
        }
    }
}

namespace ZenvaRen.Api.SDK.MobileBFF.MetaData
{
    /// <summary>
    /// An analytics event with its properties.
    /// </summary>
    public record EventRequestModel(string Name, Dictionary<string, string> Properties);
}

namespace ZenvaRen.Core.Constants
{
    public static class BrazeConstants
    {
        public static class AttributeArrays
        {
            /// <summary>
            /// The user's products, as ProductMapper names them.
            /// </summary>
            public const string Products = "products";
        }
    }

    public static class NavigationConstants
    {
        public static class Shell
        {
            public const string Products = "products";
        }
    }
}

namespace ZenvaRen.Mobile.Pages.Shared
{
    public static class AppShell
    {
        /// <summary>
        /// Shows the main tab whose page shows a TViewModel, closing the pages over the tabs.
        /// </summary>
        public static async void SetRootPageFromViewModel<TViewModel>()
        {
            App.RootPage.CurrentPage = App.RootPage.Children.First(tab => ((NavigationPage)tab).RootPage.BindingContext is TViewModel);
            await App.RootPage.Navigation.UnwindModalStackToRoot();
        }
    }
}

namespace ZenvaRen.Mobile.Views.Layouts
{
    /// <summary>
    /// The onboarding carousel's horizontal layout.
    /// </summary>
    public class OnboardingProductsScrollItemsLayout() : LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
    {
        /// <summary>
        /// Set when the carousel shows the quotes found for the user.
        /// </summary>
        public bool TryShowHelpfulLinksComponent { get; set; }
    }
}
