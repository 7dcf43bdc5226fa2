/*
 * Shows a due-date reminder card and, when it is tapped, sends the user somewhere based on the
 * reminder's type and whether they are signed in. Signed-in users go either to the in-app quotes
 * list for a policy type or to an external link, depending on the reminder type. Signed-out users
 * either retrieve a quote using the reminder's value or are sent to the same external link.
 */
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.Quotes;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Pages;
using ZenvaRen.Mobile.Views;
using Microsoft.Maui.Controls.Xaml;
using System;
using System.Buffers.Text;
using System.Linq;
using System.Threading.Tasks;
using ZenvaRen.Core.Models;

namespace ZenvaRen.Mobile.UIComponents.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReminderComponent : BaseContentView
    {
        public DueDateReminderViewModel DueDateReminderViewModel
        {
            get => (DueDateReminderViewModel)GetValue(DueDateReminderViewModelProperty);
            set => SetValue(DueDateReminderViewModelProperty, value);
        }
        /// <summary>
        /// Backs the view model so it can be set through XAML binding; until something is bound,
        /// its value is null.
        /// </summary>
        public static readonly BindableProperty DueDateReminderViewModelProperty = BindableProperty.Create(nameof(DueDateReminderViewModel), typeof(DueDateReminderViewModel), typeof(ReminderComponent), default(DueDateReminderViewModel));
        /// <summary>
        /// The link item is built before any branching so that the local openUrl function can
        /// capture it from either the signed-in or the signed-out path.
        /// </summary>
        private async void TappableFrame_Tapped(object sender, TouchEventArgs e)
        {
            // Wraps the view model's URL with a leave-the-app disclaimer, so the external page
            // opens behind that notice.
            var url = new WebAboutItem
            {
                Title = "comparesite.example",
                Copyright = "",
                Disclaimer = "By navigating from this app you're agreeing to leave the app and browse to a separate site. We cannot take responsibility for the content on this site. If you'd like more information please refer to their privacy policy to find out about their use of cookies and other technologies.",
                Url = DueDateReminderViewModel.Url,
                ExternalCallToAction = false
            };

            // Every case in this switch returns, so the code after this block runs only for
            // signed-out users.
            if (DueDateReminderViewModel.UserIsAuthenticated)
            {
                switch (DueDateReminderViewModel.Type)
                {
                    // Several reminder types share a list: quote expiry and car renewal both open
                    // Car, renewal notice and travel both open Travel, and life insurance opens
                    // Health.
                    case DueDateReminderType.QuoteExpiry:
                        App.RootPage.GoToLoggedInQuotes(PolicyType.Car, FetchType.Policies);
                        return;
                    case DueDateReminderType.RenewalNotice:
                        App.RootPage.GoToLoggedInQuotes(PolicyType.Travel, FetchType.Policies);
                        return;
                    case DueDateReminderType.RenewalCar:
                        App.RootPage.GoToLoggedInQuotes(PolicyType.Car, FetchType.Policies);
                        return;
                    case DueDateReminderType.RenewalPet:
                        App.RootPage.GoToLoggedInQuotes(PolicyType.Pet, FetchType.Policies);
                        return;
                    case DueDateReminderType.RenewalLifeInsurance:
                        App.RootPage.GoToLoggedInQuotes(PolicyType.Health, FetchType.Policies);
                        return;
                    case DueDateReminderType.RenewalTravel:
                        App.RootPage.GoToLoggedInQuotes(PolicyType.Travel, FetchType.Policies);
                        return;
                    case DueDateReminderType.RenewalHome:
                        App.RootPage.GoToLoggedInQuotes(PolicyType.Home, FetchType.Policies);
                        return;
                    case DueDateReminderType.RenewalVan:
                    // None of these types opens an in-app list; each one opens the external link
                    // instead.
                    case DueDateReminderType.RenewalBike:
                    case DueDateReminderType.RenewalBreakdown:
                    case DueDateReminderType.RenewalGadget:
                    case DueDateReminderType.RenewalBoiler:
                    case DueDateReminderType.RenewalMot:
                    case DueDateReminderType.RenewalTax:
                    case DueDateReminderType.RenewalLandlord:
                    case DueDateReminderType.RenewalBusiness:
                    case DueDateReminderType.RenewalHealth:
                    case DueDateReminderType.RenewalIncomeProtection:
                    case DueDateReminderType.RenewalEnergy:
                    case DueDateReminderType.RenewalBroadband:
                        await openUrl();
                        return;
                    // Any type not listed above does nothing when a signed-in user taps the card.
                    default:
                        return;
                }
            }

            if (DueDateReminderViewModel.Type == DueDateReminderType.QuoteExpiry)
            {
                // If RootPage is null, the ?? substitutes an already-completed task, so the await
                // finishes at once and nothing happens.
                await (App.RootPage?.TryGetQuote(DueDateReminderViewModel.Value) ?? Task.CompletedTask);
            }
            else
            {
                await openUrl();
            }

            // A local function, so that both paths open the same prepared link item on the modal
            // navigation stack.
            Task openUrl() => App.RootPage.Navigation.OpenUrl(url, PageNavigationType.ModalStack, true);
        }
    }
}
