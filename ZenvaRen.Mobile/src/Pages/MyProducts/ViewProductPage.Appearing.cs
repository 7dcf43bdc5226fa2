/*
 * When the page appears, it may open and scroll to the due-date accordion if a pending reminder
 * type calls for it, then wires the view model's observable requests to navigation. Each
 * subscription is passed to AddToDisposables, so the page handles close, edit, delete and
 * vehicle-research requests through those subscriptions. The subscriptions are added again every
 * time the page appears. The reminder field is reset to its default once the scroll has run.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents;
using ZenvaRen.Mobile.UIComponents.Accordions;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages.MyProducts
{
    public partial class ViewProductPage : ScrollingPage
    {
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Only these nine reminder types lead to the accordion. Any other value goes straight
            // to the subscriptions.
            if (dueDateReminderType == DueDateReminderType.MotTaxAndService ||
                dueDateReminderType == DueDateReminderType.MotOnly ||
                dueDateReminderType == DueDateReminderType.TaxOnly ||
                dueDateReminderType == DueDateReminderType.ServiceOnly ||
                dueDateReminderType == DueDateReminderType.ServiceAndTax ||
                dueDateReminderType == DueDateReminderType.MotAndService ||
                dueDateReminderType == DueDateReminderType.MotAndTax ||
                dueDateReminderType == DueDateReminderType.RenewalPendingExpired ||
                dueDateReminderType == DueDateReminderType.RenewalExpired)
            {
                // Only the first child of ProductContainer is searched for the named header. If it
                // isn't found, nothing expands and the reminder type stays set.
                if ((ProductContainer.Children.FirstOrDefault() as Element)
                        ?.FindByName<AccordionHeader>("MotTaxAndServiceView") is AccordionHeader accordionHeader)
                {
                    accordionHeader.IsExpanded = true;

                    // The one-second wait between expanding and scrolling gives the expanded
                    // accordion time to lay out before the scroll targets it.
                    await Task.Delay(1000);
                    await ScrollView.ScrollToAsync(accordionHeader, ScrollToPosition.Start, true);
                    
                    // This is reached only after the scroll, so a missing header leaves the
                    // reminder pending.
                    dueDateReminderType = default;
                }
            }

            AddToDisposables(ViewModel.ShouldClose.Subscribe(async _ =>
            {
                await Navigation.PopModalAsync();

                // After the modal closes, the rating alert appears only for motor-trade policies
                // with all details added. The config flag is set before the alert is shown.
                if (ViewModel.ProductViewModel.PolicyType == PolicyType.MotorTrade &&
                    ViewModel.ProductViewModel.AllDetailsAdded)
                {
                    appConfig.ShouldShowRatingAlert = true;

                    ratingAlertService.ShowAlert();
                }
            }));
            AddToDisposables(ViewModel.EditField.Subscribe(step =>
            {
                // The edit page gets a view model made by the factory from the current product
                // converted to a model, plus the requested step.
                var stepProduct = productViewModelFactory.Create(ViewModel.ProductViewModel.ConvertToModel());
                Navigation.PushModalAsync(new NavigationPage(new EditProductInformationPage(new EditProductInformationViewModel(stepProduct, step))));
            }));
            // The delete page gets a callback that unwinds all modals to root, the delete action,
            // a cancel callback that pops one modal, and a tracking event.
            AddToDisposables(ViewModel.ConfirmProductDeletion.Subscribe(deleteProductAction =>
                PresentSemiTransparentModalPage(new DeleteProductConfirmationPage(() =>
                    {
                        Navigation.UnwindModalStackToRoot();
                    }, deleteProductAction,
                    () => { Navigation.PopModalAsync(); }, TrackingEvents.Reminders.ScreenViews.DeleteExistingReminderConfirmation), true)));
            // Both research requests go through GoTo with the matching section and the vehicle
            // carried by the event.
            AddToDisposables(ViewModel.ViewVehicleHistory.Subscribe(async vehicle =>
                await GoTo(VehicleResearcherSection.History, vehicle)));
            AddToDisposables(ViewModel.ViewRunningCosts.Subscribe(async vehicle =>
                await GoTo(VehicleResearcherSection.Running, vehicle)));
        }
    }
}
