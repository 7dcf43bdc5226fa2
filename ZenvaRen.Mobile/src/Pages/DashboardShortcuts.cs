// The names DashboardPage.OnAppearing navigates by, joined to the app's own tabs, pages, sign-in
// and stored settings.
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Pages.MyProducts;
using ZenvaRen.Mobile.Pages.QuickQuote.CarQuickQuote;
using ZenvaRen.Mobile.Pages.uccpersauto;
using ZenvaRen.Mobile.Services;

namespace ZenvaRen.Mobile.UIComponents.Helpers
{
    public static class ScreenManager
    {
        /// <summary>
        /// Opens adding products over the reminders tab.
        /// </summary>
        public static async void GoToAddProductsPage()
        {
            await App.RootPage.GoToMyPolicies();
            await App.RootPage.CurrentPage.Navigation.PushModalAsync(new AddNewProductsPage(AddNewProductsSource.None));
        }

        public static void GoToMyProductsPage() => App.RootPage.GoToMyPolicies();

        /// <summary>
        /// Starts the car quick quote: a newcomer first says whether they have quoted before.
        /// </summary>
        public static void ChangeRoute(string route, IDictionary<string, object> parameters = null)
        {
            if (route == Uccpages.Personal_Auto_Root)
            {
                App.RootPage.CurrentPage.Navigation.PushModalAsync(new NavigationPage(new CarQQPreExistingOrNewUserSelectionPage()));
            }
            else
            {
                App.RootPage.GoToQuickQuote();
            }
        }
    }

    public static class UrlLinkingHelper
    {
        public static void OpenUrl(string url) => Container.Current.Resolve<INativeEmbeddedBrowserService>().OpenUrl(url);
    }

    public static class QuoteStateSingleton
    {
        /// <summary>
        /// True while the user is signed in.
        /// </summary>
        public static bool IsUccAgreementSigned => Container.Current.Resolve<IAuthenticationService>().HasUnexpiredAuthenticationResult();

        /// <summary>
        /// The app's stored settings.
        /// </summary>
        public static class QuoteMetaData
        {
            public static T GetValue<T>(string key, T defaultValue) => Preferences.Default.Get(key, defaultValue);
        }
    }
}

namespace ZenvaRen.Mobile.Pages.uccpersauto
{
    public static class Mpppages
    {
        public const string Personal_Auto_Root = "QuickQuoteSelection";
    }

    public static class Uccpages
    {
        public const string Personal_Auto_Root = "CarQuickQuoteNewOrExistingUser";
    }
}

namespace ZenvaRen.Core.Constants
{
    public static class StoreKeys
    {
        /// <summary>
        /// Set once the user has asked for a quote (AppConfig.HasMadeQuoteRequestBefore).
        /// </summary>
        public const string HasSeenUCCRoad = "HasMadeQuoteRequestBefore";
    }
}
