/*
 * Shows one polling question by choosing a child view from the runtime type of the bound view
 * model. When PollingQuestionBaseViewModel changes, the current content is first disposed if it is
 * disposable. After the change, a matching child view is built, and its own view-model property is
 * bound back to this view's property. A null view model clears the content.
 */
using System;
using ZenvaRen.Core.ViewModels.Polling;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Views.Promotions;

public class PollingQuestionView : ContentView
{
    public PollingQuestionView()
    {
    }

    public PollingQuestionBaseViewModel PollingQuestionBaseViewModel
    {
        get => (PollingQuestionBaseViewModel)GetValue(PollingQuestionBaseViewModelProperty);
        set => SetValue(PollingQuestionBaseViewModelProperty, value);
    }

    /// <summary>
    /// Defaults to null. Setting it raises OnPropertyChanging and OnPropertyChanged with this
    /// property's name, which is what the overrides below check for.
    /// </summary>
    public static readonly BindableProperty PollingQuestionBaseViewModelProperty = BindableProperty.Create(
        nameof(PollingQuestionBaseViewModel),
        typeof(PollingQuestionBaseViewModel),
        typeof(PollingQuestionView),
        null,
        BindingMode.OneWay);

    /// <summary>
    /// Runs before the new value is stored, so the content disposed here is still the view built
    /// for the old view model.
    /// </summary>
    protected override void OnPropertyChanging([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanging(propertyName);
        if (propertyName == PollingQuestionBaseViewModelProperty.PropertyName)
        {
            if (Content is IDisposable disposable)
                disposable.Dispose();
        }
    }

    protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        if (propertyName == PollingQuestionBaseViewModelProperty.PropertyName)
        {
            if (PollingQuestionBaseViewModel == null)
            {
                Content = null;
                return;
            }

            // Mot and AutoRenewalQuestionV2 view models share BasicPollingQuestionView. A non-null
            // view model of any other type matches no branch, so Content is left unchanged.
            if (PollingQuestionBaseViewModel is MotQuestionViewModel ||
                PollingQuestionBaseViewModel is AutoRenewalQuestionV2ViewModel)
            {
                var pollingQuestionView = new BasicPollingQuestionView();
                // The child gets the view model through a binding whose source is this view and
                // whose path is the property's name.
                pollingQuestionView.SetBinding(BasicPollingQuestionView.PollingQuestionBaseViewModelProperty,
                    new Binding(PollingQuestionBaseViewModelProperty.PropertyName, BindingMode.Default, source: this));
                Content = pollingQuestionView;
            }
            else if (PollingQuestionBaseViewModel is CarFinanceQuestionViewModel)
            {
                var pollingQuestionView = new FinancePollingQuestionView();
                pollingQuestionView.SetBinding(FinancePollingQuestionView.CarFinanceQuestionViewModelProperty,
                    new Binding(PollingQuestionBaseViewModelProperty.PropertyName, BindingMode.Default, source: this));
                Content = pollingQuestionView;
            }
            else if (PollingQuestionBaseViewModel is AutoRenewalQuestionV3ViewModel)
            {
                var pollingQuestionView = new AutoRenewalV3PollingQuestionView();
                pollingQuestionView.SetBinding(AutoRenewalV3PollingQuestionView.AutoRenewalQuestionV3ViewModelProperty,
                    new Binding(PollingQuestionBaseViewModelProperty.PropertyName, BindingMode.Default, source: this));
                Content = pollingQuestionView;
            }
        }
    }
}
