/*
 * Connects the dashboard view model's commands and observables to navigation and analytics.
 * Command bindings send What's New items to an in-app web page and route Quick Quote and My
 * Policies through the app's root page. After each data refresh, a dashboard screen view is
 * tracked, tagged with a subview derived from the product state. Most navigation and tracking work
 * is posted to the main thread.
 */
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Pages.MyProducts;
using ZenvaRen.Mobile.Pages.VehicleResearcher;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using System;
using System.Reactive;

namespace ZenvaRen.Mobile.Pages;

public partial class DashboardPage : ScrollingPage, IMainTabbedPage
{
    private void SubscribeToOutboundCommands()
    {
        WhatIsNewCarouselView.WebPageNavigationCommand = new(ViewModel.ExternalWhatsNewNavigationCommand, OpenWhatsNewWebPage);
        QuickQuoteClicked.AddBinding(
            ViewModel.GoToQuickQuoteCommand.ToReactiveCommand(),
            b =>
            {
                App.RootPage?.GoToQuickQuote();
            });
        MyPoliciesClicked.AddBinding(
            ViewModel.GoToMyPoliciesCommand.ToReactiveCommand(),
            (b) =>
            {
                // Unlike the Quick Quote handler above, this navigation is posted to the main
                // thread rather than run directly.
                Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() => App.RootPage?.GoToMyPolicies());
            });
    }

    private void OpenWhatsNewWebPage(ZenvaRen.Core.Models.WebAboutItem webAboutItem)
    {
        Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
        {
            Navigation.OpenUrl(webAboutItem, Extensions.PageNavigationType.NavigationStack, true);
        });
    }

    private static void OpenAddNewProductsFromMyPolicies(Unit b)
    {
        Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
        {
            // With no root page this awaits a completed task, so nothing is pushed. Otherwise the
            // modal is pushed only after the My Policies navigation finishes, so it opens on that
            // tab's current page.
            await (App.RootPage?.GoToMyPolicies() ?? Task.CompletedTask);
            App.RootPage?.CurrentPage.Navigation.PushModalAsync(new AddNewProductsPage());
        });
    }

    private void SubscribeToUserAlertsCommands()
    {
        ViewModel.WaitUntilAfterDataRefresh().Subscribe(b =>
        {
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
            {
                // pageName is set only around TrackPageView and is reset to null right after it.
                pageName = TrackingEvents.Dashboard.ScreenViews.Dashboard;
                // For example, NoReminderDatesAdded gives the NoDetailsAdded subview. Any other
                // state gives null.
                var subviews = ViewModel.DashboardProductState switch
                {
                    DashboardProductState.NoRemindersAdded => TrackingEvents.Dashboard.EventProperties.NoProductsAdded,
                    DashboardProductState.NoReminderDatesAdded => TrackingEvents.Dashboard.EventProperties.NoDetailsAdded,
                    _ => null,
                };

                if (subviews != null)
                {
                    AnalyticsProperties[TrackingEvents.GeneralEventProperties.Subviews] = subviews;
                }
                else
                {
                    // The key is removed so that a subview from an earlier refresh is not sent
                    // with this view.
                    AnalyticsProperties.Remove(TrackingEvents.GeneralEventProperties.Subviews);
                }
                TrackPageView();
                pageName = null;
            });
        });
    }

    private void SubscribeToInternalNavigation()
    {
        GoToVehicleResearcher.Subscribe(b =>
        {
            Navigation.PushAsync(new VehicleResearcherSearchPage());
        });
    }

}
