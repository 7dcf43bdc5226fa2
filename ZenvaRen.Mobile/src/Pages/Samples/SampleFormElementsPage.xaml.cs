/*
 * Sample form page tied to its view model type; each time it appears it subscribes to the view
 * model's go-back signal and pops itself from navigation, passing the subscription to the base
 * page's disposables.
 */
using System;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Samples;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;

namespace ZenvaRen.Mobile.Pages.Samples
{
    public partial class SampleFormElementsPage : ScrollingPage
    {
        public SampleFormElementsPage() : base(typeof(SampleFormElementsPageViewModel))
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            NavigationalBaseViewModel viewModel = GetViewModel<SampleFormElementsPageViewModel>();
            // Observing on the context captured in OnAppearing keeps PopAsync on that context.
            var shouldGoBackDisposable = viewModel.ShouldGoBack
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ =>
                {
                    Navigation.PopAsync();
                });

            // Each appearance adds a new subscription.
            AddToDisposables(shouldGoBackDisposable);
        }
    }
}
