/*
 * Wraps the platform web view so that navigation events are raised again with the app's own
 * argument types. OnAppearing subscribes to the base Navigating and Navigated events, and
 * OnDisappearing disposes those subscriptions, so the custom events fire only between the two
 * calls. Each OnAppearing call adds another pair of subscriptions.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;

namespace ZenvaRen.Mobile.Views.Web
{
    public class CustomWebView : WebView
    {
        private CompositeDisposable disposables = new CompositeDisposable();

        /// <summary>
        /// Hides the base events, so handlers receive the converted arguments.
        /// </summary>
        public new event EventHandler<CustomWebNavigatingEventArgs> Navigating;
        public new event EventHandler<CustomWebNavigatedEventArgs> Navigated;

        public void OnAppearing()
        {
            disposables.Add(Observable.FromEventPattern<EventHandler<WebNavigatingEventArgs>, WebNavigatingEventArgs>(
                   h => base.Navigating += h,
                   h => base.Navigating -= h)
               .Subscribe(e =>
               {
                    var args = new CustomWebNavigatingEventArgs(
                       WebNavigationEventExtensions.ToCustomWebNavigationEvent(e.EventArgs.NavigationEvent),
                       e.EventArgs.Source,
                       e.EventArgs.Url);
                    NotifyNavigating(args);
                    // Handlers run synchronously, so copying Cancel back before the base event
                    // returns lets a handler stop the navigation.
                    e.EventArgs.Cancel = args.Cancel;
               }));

            disposables.Add(Observable.FromEventPattern<EventHandler<WebNavigatedEventArgs>, WebNavigatedEventArgs>(
                   h => base.Navigated += h,
                   h => base.Navigated -= h)
               .Subscribe(e =>
               {
                    NotifyNavigated(new CustomWebNavigatedEventArgs(
                       WebNavigationEventExtensions.ToCustomWebNavigationEvent(e.EventArgs.NavigationEvent),
                       e.EventArgs.Source,
                       e.EventArgs.Url,
                       e.EventArgs.Result));
               }));
        }

        public void OnDisappearing()
        {
            disposables.Dispose();
            // Replaced with a new set so that a later OnAppearing can add subscriptions.
            disposables = new CompositeDisposable();
        }

        public void NotifyNavigating(CustomWebNavigatingEventArgs args) => Navigating?.Invoke(this, args);

        public void NotifyNavigated(CustomWebNavigatedEventArgs args) => Navigated?.Invoke(this, args);
    }
}
