/*
 * Defines the argument types for the custom web view's navigation events and converts the platform
 * navigation kind to the custom one. A shared base holds the navigation kind, source and URL. The
 * navigating variant adds a settable Cancel flag that the web view reads back, and the navigated
 * variant adds the navigation result.
 */
using System;

namespace ZenvaRen.Mobile.Views.Web
{
    public class CustomWebNavigatedEventArgs : CustomWebNavigationEventArgs
    {
        public CustomWebNavigatedEventArgs(CustomWebNavigationEvent navigationEvent, WebViewSource source, string url, WebNavigationResult result)
            : base(navigationEvent, source, url)
        {
            Result = result;
        }

        public WebNavigationResult Result { get; private set; }
    }

    public class CustomWebNavigatingEventArgs : CustomWebNavigationEventArgs
    {
        public CustomWebNavigatingEventArgs(CustomWebNavigationEvent navigationEvent, WebViewSource source, string url)
            : base(navigationEvent, source, url)
        {
        }

        public bool Cancel { get; set; }
    }

    public class CustomWebNavigationEventArgs : EventArgs
    {
        /// <summary>
        /// The constructor is protected, so instances are created only through the two derived
        /// argument types.
        /// </summary>
        protected CustomWebNavigationEventArgs(CustomWebNavigationEvent navigationEvent, WebViewSource source, string url)
        {
            NavigationEvent = navigationEvent;
            Source = source;
            Url = url;
        }

        public CustomWebNavigationEvent NavigationEvent { get; internal set; }

        public WebViewSource Source { get; internal set; }

        public string Url { get; internal set; }
    }

    public static class WebNavigationEventExtensions
    {
        public static CustomWebNavigationEvent ToCustomWebNavigationEvent(this WebNavigationEvent navigationEvent)
        {
            switch (navigationEvent)
            {
                case WebNavigationEvent.Back:
                    return CustomWebNavigationEvent.Back;

                case WebNavigationEvent.Forward:
                    return CustomWebNavigationEvent.Forward;

                case WebNavigationEvent.NewPage:
                    return CustomWebNavigationEvent.NewPage;

                case WebNavigationEvent.Refresh:
                    return CustomWebNavigationEvent.Refresh;

                // Any value outside the four listed kinds is reported as NewPage.
                default:
                    return CustomWebNavigationEvent.NewPage;
            }
        }
    }
}
