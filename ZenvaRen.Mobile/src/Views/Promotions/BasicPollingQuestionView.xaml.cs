/*
 * A content view that holds a polling question view model in a one-way bindable property, so XAML
 * bindings can set it, and detaches that binding on dispose.
 */
using Autofac;
using ZenvaRen.Core.ViewModels;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls;
using ZenvaRen.Core.ViewModels.Polling;
using ZenvaRen.Mobile.UIComponents.Buttons;

namespace ZenvaRen.Mobile.Views.Promotions;

public partial class BasicPollingQuestionView : ContentView, IDisposable
{
    public BasicPollingQuestionView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// PollingQuestionBaseViewModel property
    /// </summary>
    public static readonly BindableProperty PollingQuestionBaseViewModelProperty = BindableProperty.Create("PollingQuestionBaseViewModel", typeof(PollingQuestionBaseViewModel), typeof(BasicPollingQuestionView), null, BindingMode.OneWay, null, null, null, null, null);
    /// <summary>
    /// Reads and writes go through the bindable property store, so bindings and direct assignments
    /// share one value.
    /// </summary>
    public PollingQuestionBaseViewModel PollingQuestionBaseViewModel 
    {
        // Yields null until something is set, since the default passed to Create is null.
        get => (PollingQuestionBaseViewModel)GetValue(PollingQuestionBaseViewModelProperty);
		set => SetValue(PollingQuestionBaseViewModelProperty, value);
    }

    public void Dispose()
    {
        // Dispose detaches only this property's binding from its source.
        RemoveBinding(PollingQuestionBaseViewModelProperty);
    }
}
