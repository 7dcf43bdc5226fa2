using ZenvaRen.Core.Container;
using ZenvaRen.Core.Models;
using ZenvaRen.Mobile.Services;

namespace ZenvaRen.Mobile.Extensions
{
    /// <summary>
    /// The stack a page is opened on.
    /// </summary>
    public enum PageNavigationType
    {
        ModalStack,
        NavigationStack
    }

    public static class NavigationExtensions
    {
        /// <summary>
        /// The page the user sees: the top modal, else the main page, each followed down through
        /// navigation and tabbed pages to their current page.
        /// </summary>
        public static Page GetTopMostPage()
        {
            var mainPage = Application.Current?.MainPage;
            var page = mainPage?.Navigation.ModalStack.LastOrDefault() ?? mainPage;
            while (page is NavigationPage or TabbedPage)
            {
                page = page is NavigationPage navigationPage ? navigationPage.CurrentPage : ((TabbedPage)page).CurrentPage;
            }

            return page;
        }

        /// <summary>
        /// Opens the item's page in the embedded browser. The browser covers the app, so the pages
        /// stay as they are whichever stack the caller names.
        /// </summary>
        public static Task OpenUrl(this INavigation navigation, WebAboutItem item, PageNavigationType navigationType = PageNavigationType.NavigationStack,
            bool modalNavigation = false)
        {
            Container.Current.Resolve<INativeEmbeddedBrowserService>().OpenUrl(item.Url);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Goes back to the root of this stack, then opens the item's page.
        /// </summary>
        public static async Task OpenUrlAtRoot(this INavigation navigation, WebAboutItem item, bool animated)
        {
            await navigation.PopToRootAsync(animated);
            await navigation.OpenUrl(item);
        }

        /// <summary>
        /// Shows the page modally over a see-through background. A GenericModalErrorPage shows its
        /// close button only when shouldShowDismissButton is true.
        /// </summary>
        public static Task PushTransparentAsync(this INavigation navigation, Page page, bool animated = true, bool shouldShowDismissButton = true)
        {
            page.BackgroundColor = Colors.Transparent;
            if (page is Pages.ErrorPages.GenericModalErrorPage errorPage)
            {
                errorPage.ShowDismissButton = shouldShowDismissButton;
            }

            return navigation.PushModalAsync(page, animated);
        }

        /// <summary>
        /// Shows the page modally over the app dimmed by MonoBlack at 90% of its opacity.
        /// </summary>
        public static Task PushSemiTransparentModalAsync(this INavigation navigation, Page page, bool animated = true)
        {
            page.BackgroundColor = ((Color)Application.Current.Resources.GetResourceValue("MonoBlack")).MultiplyAlpha(0.9f);
            return navigation.PushModalAsync(page, animated);
        }

        /// <summary>
        /// Closes every modal page, topmost first.
        /// </summary>
        public static async Task UnwindModalStackToRoot(this INavigation navigation, bool animated = true)
        {
            while (navigation.ModalStack.Count > 0)
            {
                await navigation.PopModalAsync(animated);
            }
        }

        /// <summary>
        /// Closes modal pages, topmost first, until the top one is, or holds, a T.
        /// </summary>
        public static async Task UnwindModalStackTo<T>(this INavigation navigation, bool animated = true) where T : Page
        {
            while (navigation.ModalStack.LastOrDefault() is { } modal && modal is not T
                   && !(modal is NavigationPage navigationPage && navigationPage.Navigation.NavigationStack.OfType<T>().Any()))
            {
                await navigation.PopModalAsync(animated);
            }
        }

        /// <summary>
        /// Replaces the whole stack with the pages, the first one becoming its root.
        /// </summary>
        public static async Task PushMultipleAtRootAsync(this INavigation navigation, Page[] pages, bool animated)
        {
            navigation.ChangeNavigationRootPage(navigation, pages[0]);
            foreach (var page in pages.Skip(1))
            {
                await navigation.PushAsync(page, animated);
            }
        }

        /// <summary>
        /// Goes back to the root of this stack, then pushes the pages in order.
        /// </summary>
        public static async Task PushMultipleFromRootAsync(this INavigation navigation, IEnumerable<Page> pages, bool animated)
        {
            await navigation.PopToRootAsync(animated);
            foreach (var page in pages)
            {
                await navigation.PushAsync(page, animated);
            }
        }

        /// <summary>
        /// Makes the page the only page of the stack of tabNavigation (a tab's navigation page).
        /// </summary>
        public static void ChangeNavigationRootPage(this INavigation navigation, INavigation tabNavigation, Page page)
        {
            var oldPages = tabNavigation.NavigationStack.ToList();
            tabNavigation.InsertPageBefore(page, oldPages[0]);
            foreach (var oldPage in oldPages.AsEnumerable().Reverse())
            {
                tabNavigation.RemovePage(oldPage);
            }
        }

        /// <summary>
        /// True while the page is a modal page, or inside one, of this navigation.
        /// </summary>
        public static bool IsModalShowing(this INavigation navigation, Page page)
            => navigation.ModalStack.Any(modal => modal == page || modal is NavigationPage navigationPage && navigationPage.Navigation.NavigationStack.Contains(page));

        public static bool IsModalShowing(this Page page) => page.Navigation.IsModalShowing(page);

        /// <summary>
        /// Closes the polling page's modal while it is showing.
        /// </summary>
        public static async Task PopPollingPage(this Page page, bool animated = true)
        {
            if (page.IsModalShowing())
            {
                await page.Navigation.PopModalAsync(animated);
            }
        }
    }
}
