/*
 * Shows the sample cards page bound to SampleComponentsViewModel and turns two of that view
 * model's streams into navigation. One stream pops this page off the stack. The other maps a
 * component type to a new sample sub-page and pushes it. Both subscriptions are created in
 * OnAppearing and handed to AddToDisposables.
 */
using ZenvaRen.Core.ViewModels.Samples;
using Microsoft.Maui.Controls;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;

namespace ZenvaRen.Mobile.Pages.Samples
{
    public partial class SampleCardsPage : ScrollingPage
    {
        public SampleCardsPage()
            : base(typeof(SampleComponentsViewModel))
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // ObserveOn uses the synchronization context that is current when OnAppearing runs, so
            // the Navigation calls run on that context rather than on whatever thread the stream
            // emits on.
            AddToDisposables(GetViewModel<SampleComponentsViewModel>()
                .ShouldGoBack
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ => Navigation.PopAsync()));

            AddToDisposables(GetViewModel<SampleComponentsViewModel>()
                .ShouldGoToSampleComponentSubPage
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(componentType =>
                {
                    // Any component type not listed here maps to null, and the check below then
                    // skips navigation, so that value is ignored.
                    Page navigationTarget = componentType switch
                    {
                        ComponentType.QuickQuoteCard => new SampleCardsDashboardPage(),
                        ComponentType.AllProductsCard => new SampleCardsMyProductsPage(),
                        ComponentType.RewardCard => new SampleCardsRewardPage(),
                        ComponentType.QuoteCard => new SampleCardsQuickQuotePage(),
                        ComponentType.BigQuoteCard => new SampleCardsQuotePage(),
                        ComponentType.OnboardingSwappableCard => new SampleCardsOnboardingPage(),
                        _ => null,
                    };

                    if (navigationTarget is not null)
                    {
                        Navigation.PushAsync(navigationTarget);
                    }
                }));
        }
    }
}
