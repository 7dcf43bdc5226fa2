/*
 * Base page that binds a view model, either given directly or resolved by type from the container,
 * and ties it to the page lifecycle. On appearing it tracks an analytics view, activates the view
 * model, sets IsActive and calls OnReappearing after the first appearance. On disappearing it
 * clears IsActive, disposes the collected subscriptions and disposes the view model if it is
 * disposable. It also offers iOS safe-area padding helpers and a semi-transparent modal push.
 */
#region

using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.Effects;
using ZenvaRen.Mobile.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

#endregion

namespace ZenvaRen.Mobile.Pages
{
    public class BaseContentPage : ContentPage
    {
        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(
            nameof(IsActive),
            typeof(bool),
            typeof(BaseContentPage),
            defaultBindingMode: BindingMode.OneWay);

        private readonly Dictionary<string, object> analyticsProperties = new Dictionary<string, object>();

        private readonly Type type;
        /// <summary>
        /// A disposed CompositeDisposable disposes any item added to it right away, so
        /// OnDisappearing swaps in a fresh one for the next appearance.
        /// </summary>
        private CompositeDisposable disposables = new CompositeDisposable();
        /// <summary>
        /// False until the first HandleOnAppearing, so OnReappearing runs only from the second
        /// appearance on.
        /// </summary>
        private bool hasSkippedFirstOnAppearing;

        public BaseContentPage(Type viewModelType)
            : this(Container.Current.Resolve(viewModelType))
        {
        }

        public BaseContentPage(object viewModel)
        {
            // On Android, pages implementing IMainTabbedPage skip the automatic handling in
            // OnAppearing, so HandleOnAppearing runs for them only when called directly.
            ShouldHandleOnAppearing = !(this is IMainTabbedPage) || DeviceInfo.Platform != DevicePlatform.Android;
            BindingContext = viewModel;
            Microsoft.Maui.Controls.NavigationPage.SetHasNavigationBar(this, false);
            On<iOS>().SetUseSafeArea(false);

            // Kept so HandleOnAppearing can resolve a new view model of the same type if
            // BindingContext has been cleared.
            type = viewModel.GetType();
        }

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public bool ShouldHandleOnAppearing { get; set; }

        protected virtual string PageName { get; }

        protected virtual IDictionary<string, object> AnalyticsProperties => analyticsProperties;

        public T GetViewModel<T>() where T : class
        {
            return BindingContext as T;
        }

        public void AddToDisposables(params IDisposable[] disposable)
        {
            foreach (var item in disposable)
            {
                disposables.Add(item);
            }
        }

        public void TrackPageView()
        {
            // Nothing is tracked when PageName is null or empty, which is the case unless a
            // subclass overrides it.
            if (!string.IsNullOrEmpty(PageName))
            {
                var pageName = PageName;
                // The container lookup and TrackView run on the thread pool, and a null analytics
                // service is skipped.
                Task.Run(() =>
                {
                    var analyticsService = Container.Current.Resolve<IAnalyticsService>();
                    analyticsService?.TrackView(pageName, AnalyticsProperties);
                });
            }
        }

        public void HandleOnAppearing()
        {
            base.OnAppearing();
            OnPropertyChanged("Navigation");
            TrackPageView();

            if (BindingContext == null)
            {
                // This gives a new container instance, not the view model passed to the
                // constructor.
                BindingContext = Container.Current.Resolve(type);
            }

            GetViewModel<BaseViewModel>()?.Activate();

            IsActive = true;

            // For example, the first appearance only sets the flag, and the second and every later
            // appearance call OnReappearing.
            if (hasSkippedFirstOnAppearing)
            {
                OnReappearing();
            }
            else
            {
                hasSkippedFirstOnAppearing = true;
            }
        }

        protected override void OnAppearing()
        {
            if (ShouldHandleOnAppearing)
            {
                HandleOnAppearing();
            }
        }

        protected virtual void OnReappearing()
        {
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsActive = false;
            disposables.Dispose();
            disposables = new CompositeDisposable();
            // BindingContext itself stays set, so a disposed view model is activated again on the
            // next appearance.
            if (BindingContext is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        protected void ApplySafePadding(View container)
        {
            SafeAreaPaddingEffect.SetApplyIOSSafeAreaAsPadding(container, SafeAreaPadding.Top);
        }

        protected void ApplySafePaddingBottom(View container)
        {
            SafeAreaPaddingEffect.SetApplyIOSSafeAreaAsPadding(container, SafeAreaPadding.Bottom);
        }

        protected Task PresentSemiTransparentModalPage(Microsoft.Maui.Controls.Page page, bool animate = true)
        {
            page.BackgroundColor = Colors.Transparent;
            // The transparent assignment is overwritten here by the MonoBlack resource at 90
            // percent alpha.
            page.BackgroundColor = ((Color)App.Instance.Resources.GetResourceValue("MonoBlack")).MultiplyAlpha(0.9f);
            return Navigation.PushModalAsync(page, animate);
        }
    }
}
