/*
 * Provides a content view base that ties together a view model, an activation flag and a set of
 * subscriptions. Setting ViewModel copies it into BindingContext, and setting IsActive runs either
 * the activation or the deactivation path. Activation reports a page view once per active period
 * when PageName is non-empty, and activates the bound view model if it is not already active. From
 * the second activation on, it also calls OnReactivated. Deactivation and any binding context
 * change dispose every subscription added through AddToDisposables and start an empty set;
 * deactivation also disposes a disposable binding context.
 */
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Container;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.Extensions;
using System;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;

namespace ZenvaRen.Mobile.Views
{
    public class BaseContentView : ContentView
    {
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(
            propertyName: nameof(ViewModel),
            returnType: typeof(BaseViewModel),
            declaringType: typeof(BaseContentView),
            defaultValue: default,
            BindingMode.TwoWay);

        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(
            propertyName: nameof(IsActive),
            returnType: typeof(bool?),
            declaringType: typeof(BaseContentView),
            defaultValue: null,
            BindingMode.TwoWay);

        /// <summary>
        /// Stops the same page view from being reported twice; it is cleared on deactivation so the
        /// next activation reports again.
        /// </summary>
        private bool trackedView;

        /// <summary>
        /// Stays false until the first activation, so only later activations reach OnReactivated.
        /// </summary>
        private bool hasSkippedFirstOnActivated;

        private CompositeDisposable disposables = new CompositeDisposable();

        public BaseContentView()
        {
        }

        public BaseContentView(Type type)
        {
            // Resolves the view model from the container and binds it directly, without going
            // through ViewModel.
            BindingContext = Container.Current.Resolve(type);
        }

        public BaseViewModel ViewModel
        {
            get => (BaseViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        public bool? IsActive
        {
            get => (bool?)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public Page ParentPage => this.GetParentPage();

        protected virtual string PageName { get; }

        public T GetViewModel<T>()
            where T : class => BindingContext as T;

        public void AddToDisposables(IDisposable disposable)
        {
            if (disposable == null)
                return;

            disposables.Add(disposable);
        }

        protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == ViewModelProperty.PropertyName)
            {
                // A null ViewModel leaves the existing BindingContext in place.
                if (ViewModel == null)
                    return;

                // Assigning the binding context also disposes the current subscriptions through
                // OnBindingContextChanged.
                BindingContext = ViewModel;
            }

            if (propertyName == IsActiveProperty.PropertyName)
            {
                // Both false and null count as deactivation.
                if (IsActive == true)
                    OnActivated();
                else
                    OnDeactivated();
            }
        }

        protected virtual void OnActivated()
        {
            if (!string.IsNullOrEmpty(PageName))
                TrackPageView();

            if (BindingContext is BaseViewModel vm && !vm.IsActive)
                vm.Activate();

            if (hasSkippedFirstOnActivated)
                OnReactivated();
            else
                hasSkippedFirstOnActivated = true;
        }

        protected virtual void OnReactivated()
        {
        }

        protected virtual void OnDeactivated()
        {
            disposables.Dispose();
            // A fresh set is needed because a disposed CompositeDisposable immediately disposes
            // anything added to it later.
            disposables = new();

            if (BindingContext is IDisposable vm)
                vm.Dispose();

            trackedView = false;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            disposables.Dispose();
            disposables = new();
        }

        private void TrackPageView()
        {
            var analyticsService = Container.Current.Resolve<IAnalyticsService>();

            if (analyticsService != null && !trackedView)
            {
                analyticsService.TrackView(PageName);
                trackedView = true;
            }
        }
    }
}
