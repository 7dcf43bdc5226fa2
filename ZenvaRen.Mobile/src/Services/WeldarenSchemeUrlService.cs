/*
 * Turns a deep-link URI into in-app navigation on App.RootPage. It returns true when the link was
 * acted on and false when the root page is missing or the host is not recognised. The host is
 * parsed case-insensitively into DeeplinkHost to pick the destination, and only the quote host
 * reads the path. Each handled case first pops the current page's navigation stack to its root,
 * unwinds the modal stack, and then switches tab or opens a tools or quick-quote page.
 */
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Mobile.Extensions;
using System;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.ViewModels.Quotes;
using DestinationPage = ZenvaRen.Core.Navigation.DestinationPage;
using Tab = ZenvaRen.Core.Navigation.Tab;

namespace ZenvaRen.Mobile.Services;

public class WeldarenSchemeUrlService : IWeldarenSchemeUrlService
{
    private readonly IAuthenticationService authenticationService;

    public WeldarenSchemeUrlService(IAuthenticationService authenticationService)
	{
        this.authenticationService = authenticationService;
	}

    public bool Handle(Uri url)
    {
        // Before the root page exists there is nothing to navigate, so the link is reported as
        // unhandled.
        if (App.RootPage == null)
        {
            return false;
        }

        // The login state is read once up front, but only the quote branch uses it, to choose
        // between the logged-in quotes list and the Quote tab.
        bool hasAuthenticationService = this.authenticationService.HasUnexpiredAuthenticationResult();

        // Parsing ignores case, so myaccount and MyAccount both match. A host that names no enum
        // member falls back to Unknown and returns false.
        DeeplinkHost deeplinkHost = Enum.TryParse(typeof(DeeplinkHost), url.Host, true, out object deeplinkHostOutput) ?
            (DeeplinkHost)deeplinkHostOutput :
            DeeplinkHost.Unknown;

        switch (deeplinkHost)
        {
            case DeeplinkHost.Home:
                // PopToRootAsync is not awaited, so the modal unwind and tab switch start while
                // the pop may still be running. The same reset is repeated in every handled case
                // below.
                App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                App.RootPage.Navigation.UnwindModalStackToRoot(true);
                App.RootPage.GoToTab(Tab.Home);
                return true;
            case DeeplinkHost.MyAccount:
                App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                App.RootPage.Navigation.UnwindModalStackToRoot(true);
                App.RootPage.GoToTab(Tab.MyAccount);
                return true;
            case DeeplinkHost.Quote:
                // A path of just "/" has a single segment and opens the Quote tab. A path such as
                // /car gives ["/", "car"], and the second segment names the policy type.
                if (url.Segments.Length == 1)
                {
                    App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                    App.RootPage.Navigation.UnwindModalStackToRoot(true);
                    App.RootPage.GoToTab(Tab.Quote);
                    return true;
                }

                string segment = url.Segments.Length >= 2 ? url.Segments[1] : string.Empty;
                // Segments keep their trailing slash, so /car/ yields "car/", which fails to parse
                // and falls to the default case.
                PolicyType policyType = Enum.TryParse(typeof(PolicyType), segment, true, out object policyTypeOutput) ?
                    (PolicyType)policyTypeOutput :
                    PolicyType.Unknown;

                switch (policyType)
                {
                    case PolicyType.Home:
                    case PolicyType.Car:
                    case PolicyType.Van:
                    case PolicyType.Bike:
                    case PolicyType.Caravan:
                    case PolicyType.Motorhome:
                        App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                        App.RootPage.Navigation.UnwindModalStackToRoot(true);

                        // Logged-in users go straight to their quotes for that policy type,
                        // fetched remotely; everyone else gets the Quote tab.
                        if (hasAuthenticationService)
                        {
                            App.RootPage.GoToLoggedInQuotes(policyType, FetchType.Remote);
                        }
                        else
                        {
                            App.RootPage.GoToTab(Tab.Quote);
                        }
                        return true;
                    // Unrecognised policy types, including Unknown, still count as handled and
                    // open the Quote tab.
                    default:
                        App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                        App.RootPage.Navigation.UnwindModalStackToRoot(true);
                        App.RootPage.GoToTab(Tab.Quote);
                        return true;
                }
            case DeeplinkHost.PaymentPlans:
                App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                App.RootPage.Navigation.UnwindModalStackToRoot(true);
                App.RootPage.GoToTab(Tab.Payment);
                return true;
            case DeeplinkHost.Tools:
                App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                App.RootPage.Navigation.UnwindModalStackToRoot(true);
                App.RootPage.GoToTab(Tab.Tools);
                return true;
            case DeeplinkHost.ToolVanAndCar:
                App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                App.RootPage.Navigation.UnwindModalStackToRoot(true);
                // Tool links all pass null as the second argument and differ only in the
                // destination page.
                App.RootPage.GoToTools(DestinationPage.CarAndVan, null);
                return true;
            case DeeplinkHost.ToolHome:
                App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                App.RootPage.Navigation.UnwindModalStackToRoot(true);
                App.RootPage.GoToTools(DestinationPage.Home, null);
                return true;
            case DeeplinkHost.ToolTravel:
                App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                App.RootPage.Navigation.UnwindModalStackToRoot(true);
                App.RootPage.GoToTools(DestinationPage.Travel, null);
                return true;
            case DeeplinkHost.ToolBike:
                App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                App.RootPage.Navigation.UnwindModalStackToRoot(true);
                App.RootPage.GoToTools(DestinationPage.Bike, null);
                return true;
            case DeeplinkHost.ToolPet:
                App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                App.RootPage.Navigation.UnwindModalStackToRoot(true);
                App.RootPage.GoToTools(DestinationPage.Pet, null);
                return true;
            case DeeplinkHost.QuickQuote:
                App.RootPage.CurrentPage.Navigation.PopToRootAsync();
                App.RootPage.Navigation.UnwindModalStackToRoot(true);
                App.RootPage.GoToQuickQuote();
                return true;
            // Hosts that parse as Unknown and hosts that fail to parse both return false without
            // touching navigation.
            case DeeplinkHost.Unknown:
            default:
                return false;
        }
    }
}
