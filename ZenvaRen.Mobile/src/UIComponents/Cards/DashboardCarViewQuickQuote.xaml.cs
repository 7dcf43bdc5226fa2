/*
 * Turns the navigation requests of a bound due-date reminder view model into page changes for a
 * dashboard card. On activation it subscribes to two observables, the url to open and the product
 * to edit, and passes both subscriptions to AddToDisposables. Each handler reads the bound view
 * model again when an item arrives.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Pages.MyProducts;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class DashboardCarViewQuickQuote
{
    public static readonly BindableProperty DueDateReminderViewModelProperty =
        BindableProperty.Create(
            nameof(DueDateReminderViewModel),
            typeof(DueDateReminderViewModel),
            typeof(DashboardCarViewQuickQuote));

    public DashboardCarViewQuickQuote()
    {
        InitializeComponent();
    }

    public DueDateReminderViewModel DueDateReminderViewModel
    {
        get => (DueDateReminderViewModel) GetValue(DueDateReminderViewModelProperty);
        set => SetValue(DueDateReminderViewModelProperty, value);
    }

    /// <summary>
    /// The view model is dereferenced at once, so the property must be bound before activation or
    /// this throws.
    /// </summary>
    protected override void OnActivated()
    {
        base.OnActivated();

        AddToDisposables(DueDateReminderViewModel.OpenUrl
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async url =>
            {
                // Vehicle quote reminders ignore the emitted url and open the quote flow with the
                // stored top three quick quotes.
                if (DueDateReminderViewModel is VehicleDueDateReminderViewModel {Type: DueDateReminderType.Quote} vehicleDueDateReminderViewModel)
                {
                    await (App.RootPage?.GoToQuote(vehicleDueDateReminderViewModel.TopThreeQuickQuotes)!);
                }
                else
                {
                    await (App.RootPage?.Navigation.OpenUrl(url, PageNavigationType.ModalStack, true)!);
                }
            }));
        
        AddToDisposables(DueDateReminderViewModel.ShouldEditItem
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async productViewModel =>
            {
                // Renewals get their own modal navigation stack, with screen details taken from
                // the reminder type.
                if (productViewModel.IsRenewing)
                {
                    await Navigation.PushModalAsync(new NavigationPage(
                        new ProductRenewalPage(
                            productViewModel,
                            DueDateReminderViewModel.Type.GetRenewalScreenDetails()
                        )
                    ));
                }
                else
                {
                    App.RootPage?.GoToMyPolicies(productViewModel);
                }
            }));
    }
}
