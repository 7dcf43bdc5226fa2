/*
 * Shows a due-date reminder card and, once activated, turns the bound view model's streams into
 * navigation: URLs open in the in-app browser, and an item to edit goes either to a modal renewal
 * page or to the policies screen. Each subscription is passed to AddToDisposables on the base
 * view.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Pages.MyProducts;
using ZenvaRen.Mobile.Views;
using Microsoft.Maui.Controls;
namespace ZenvaRen.Mobile.UIComponents.Cards;

[XamlCompilation (XamlCompilationOptions.Compile)]
public partial class ReminderComponent : BaseContentView
{
    public static readonly BindableProperty DueDateReminderViewModelProperty =
        BindableProperty.Create(nameof(DueDateReminderViewModel), typeof(DueDateReminderViewModel),
            typeof(ReminderComponent));
    public ReminderComponent()
    {
        InitializeComponent();
    }
    public DueDateReminderViewModel DueDateReminderViewModel
    {
        get => ( DueDateReminderViewModel)GetValue(DueDateReminderViewModelProperty);
        set => SetValue(DueDateReminderViewModelProperty, value);
    }

    protected override void OnActivated()
    {
        base.OnActivated();

        // The view model is read here, so it must be set before activation; ObserveOn uses the
        // context current at activation.
        AddToDisposables(DueDateReminderViewModel.OpenUrl.ObserveOn(SynchronizationContext.Current).Subscribe(async url =>
        {
            await App.NavigateInAppBrowserAsync(url);
        }));

        AddToDisposables(DueDateReminderViewModel.ShouldEditItem.ObserveOn(SynchronizationContext.Current)
            .Subscribe(async productViewModel =>
            {
                if (productViewModel.IsRenewing)
                {
                    // Renewing items open a modal renewal page configured from the reminder's
                    // type.
                    await Navigation.PushModalAsync(new NavigationPage(new ProductRenewalPage(productViewModel,DueDateReminderViewModel.Type.GetRenewalScreenDetails())));

                } 
                else
                {
                    // With no root page, this awaits a completed task and nothing navigates.
                    await (App.RootPage?.GoToMyPolicies(productViewModel) ?? Task.CompletedTask);
                }
            }));
    }
}
