/*
 * Binds the view model's navigation signals to the page's navigation stack. Each time the page
 * appears, it subscribes to two observables and runs their handlers on the current synchronization
 * context. One pushes a sub page for the emitted component type, and the other pops the current
 * page. Both subscriptions are passed to AddToDisposables.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using ZenvaRen.Core.ViewModels.Samples;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages.Samples
{
    public partial class SampleCardsQuotePage : ScrollingPage
    {
        public SampleCardsQuotePage() : base(typeof(SampleCardsQuotesPageViewModel))
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // ObserveOn uses the context captured when OnAppearing runs, so the Navigation calls
            // run on that context rather than on the thread that emitted.
            AddToDisposables(
                GetViewModel<SampleCardsQuotesPageViewModel>().ShouldGoToSampleComponentSubPage
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(componentType =>
                    {
                        // The emitted component type is passed straight to the sub page's
                        // constructor.
                        Navigation.PushAsync(new SampleCardsQuoteSubPage(componentType));
                    })
            );

            AddToDisposables(
                GetViewModel<SampleCardsQuotesPageViewModel>().ShouldGoBack
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(_ =>
                    {
                        Navigation.PopAsync();
                    })
            );
        }
    }
}
