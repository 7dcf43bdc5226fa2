/*
 * Drives one question page of a product information flow and reports its views and saves. When it
 * appears, it subscribes to two view-model streams and hands each subscription to the base page's
 * disposables. One stream records a page view. The other shows a polling modal while a monitorable
 * save runs, closes it on a result and passes errors to the error handler. The result subscription
 * sits in a field so that each new save replaces the last one.
 */
using System.Reactive;
using System;
using System.Collections.Generic;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Monitorable;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using Microsoft.Maui.Graphics;

namespace ZenvaRen.Mobile.Pages.MyProducts;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BaseProductInformationPage : ScrollingPage
{
    /// <summary>
    /// Holds the result subscription of the current save; it is disposed before the next save
    /// starts, so an older result cannot close a newer modal.
    /// </summary>
    IDisposable onSaveMonitorableSubscription;

    public BaseProductInformationPage(BaseProductInformationViewModel productInformationViewModel)
        : base(productInformationViewModel)
    {
        InitializeComponent();
    }
    
    public bool ShowSkipButton
    {
        get => (bool) GetValue(ShowSkipButtonProperty);
        set => SetValue(ShowSkipButtonProperty, value);
    }
    
    public string NavigationBarTitle
    {
        get => (string) GetValue(NavigationBarTitleProperty);
        set => SetValue(NavigationBarTitleProperty, value);
    }

    protected override IDictionary<string, object> AnalyticsProperties
    {
        get
        {
            // Tracking properties are the policy type's defaults plus the field of the current
            // question.
            var properties = ViewModel.ProductViewModel.PolicyType.GetDefaultTrackingProperties();
            properties.Add(TrackingEvents.GeneralEventProperties.Fields, ViewModel.CurrentQuestion.TrackingEventField);
            return properties;
        }
    }

    BaseProductInformationViewModel ViewModel => GetViewModel<BaseProductInformationViewModel>();
    
    protected override void OnAppearing()
    {
        base.OnAppearing();
        
        AddToDisposables(ViewModel.TrackScreenView.Subscribe(_ =>
        {
            TrackPageView();
        }));
        
        AddToDisposables(ViewModel.ShouldPerformMonitorable.Subscribe(async parameters =>
        {
            onSaveMonitorableSubscription?.Dispose();
            onSaveMonitorableSubscription = null;

            var monitorable = parameters.GetMonitorable();
            if (monitorable is not null)
            {
                var onAddFlow = parameters.ProductViewModel.ModifyMode == ModifyMode.None;

                var pollingPage = new PollingPage(monitorable.Progress, monitorable.Message, shouldAllowAndroidBackButton: true);

                await PresentSemiTransparentModalPage(pollingPage);
                
                // Callbacks are moved onto the synchronization context that is current after the
                // modal appears, so the modal navigation runs there.
                onSaveMonitorableSubscription = monitorable.Result.ObserveOn(SynchronizationContext.Current).Subscribe(value =>
                {
                    _ = pollingPage.Navigation.PopModalAsync(false);
                }, error =>
                {
                    // The error handler is given a callback that moves the flow on to the next
                    // step.
                    PollingPage_OnError(parameters, pollingPage, () => ViewModel.NextStepCommand.Execute(null));
                }, () =>
                {
                });
            }
            else
            {
                // With no monitorable there is nothing to wait for, so the save completes at once
                // with false.
                parameters.OnComplete(false);
            }
        }));
    }
}
