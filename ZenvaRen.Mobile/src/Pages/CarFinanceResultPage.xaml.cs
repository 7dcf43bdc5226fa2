/*
 * Shows a car finance quote result: the quote is handed to the view model before the UI is built.
 * Each appearance subscribes to two view-model signals, one that closes the modal page and one
 * that opens a full-quote URL on the modal stack.
 */
using System;
using System.Reactive.Linq;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.Pages
{
    public partial class CarFinanceResultPage
    {
        #region Constructors

        public CarFinanceResultPage(CarFinanceQuote quote) : base(typeof(CarFinanceResultViewModel))
        {
            GetViewModel<CarFinanceResultViewModel>().Quote = quote;

            InitializeComponent();
        }

        #endregion

        protected override string PageName => TrackingEvents.CarFinance.ScreenViews.CarFinanceResult;

        #region Overrides

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var viewModel = GetViewModel<CarFinanceResultViewModel>();

            // Both handlers observe on the synchronization context captured here, so navigation
            // runs where OnAppearing ran.
            AddToDisposables(viewModel.ShouldGoBack.ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe(_ =>
            {
                Navigation.PopModalAsync();
            }));

            AddToDisposables(viewModel.ShouldGetFullQuote.ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(async item =>
                {
                    await Navigation.OpenUrl(item, PageNavigationType.ModalStack);
                }));
        }

        protected override bool OnBackButtonPressed()
        {
            GetViewModel<CarFinanceResultViewModel>().GoBackCommand.Execute(null);
            // Returning true marks the press as handled, so the page closes only when the view
            // model signals ShouldGoBack.
            return true;
        }

        #endregion
    }
}
