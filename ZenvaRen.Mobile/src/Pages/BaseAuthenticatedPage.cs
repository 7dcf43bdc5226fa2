/*
 * Makes the app sign out when the view model's ShowLandingPage stream fires. Each time the page
 * appears it subscribes, moves the callback onto the UI synchronization context and awaits
 * App.RootPage.OnSignOut(). The subscription goes into the base disposables, so it ends when the
 * page disappears.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using ZenvaRen.Core.ViewModels;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages
{
    public class BaseAuthenticatedPage : ScrollingPage
    {
        public BaseAuthenticatedPage(Type type) : base(type)
        {
        }

        public BaseAuthenticatedPage(object viewModel) : base(viewModel)
        {
        }

        BaseAuthenticationPageViewModel ViewModel => GetViewModel<BaseAuthenticationPageViewModel>();

        protected override void OnAppearing()
        {
            AddToDisposables(ViewModel.ShowLandingPage
                                      .ObserveOn(SynchronizationContext.Current)
                                      .Subscribe(async _ => await App.RootPage.OnSignOut()));

            base.OnAppearing();
        }
    }
}
