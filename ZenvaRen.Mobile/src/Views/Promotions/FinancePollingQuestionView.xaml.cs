/*
 * A content view holding a car finance question view model through a two-way bindable property,
 * with the binding removed when the view is disposed.
 */
using ZenvaRen.Core.ViewModels.Polling;

namespace ZenvaRen.Mobile.Views.Promotions;

public partial class FinancePollingQuestionView : ContentView, IDisposable
{
    /// <summary>
    /// With two-way as the default mode, a binding set without a mode also writes changes to this
    /// property back to its source.
    /// </summary>
    public static readonly BindableProperty CarFinanceQuestionViewModelProperty = BindableProperty.Create(nameof(CarFinanceQuestionViewModel), typeof(CarFinanceQuestionViewModel), typeof(FinancePollingQuestionView), defaultBindingMode: BindingMode.TwoWay);
    public CarFinanceQuestionViewModel CarFinanceQuestionViewModel { get => (CarFinanceQuestionViewModel)GetValue(CarFinanceQuestionViewModelProperty); set => SetValue(CarFinanceQuestionViewModelProperty, value); }
    public FinancePollingQuestionView()
	{
        InitializeComponent();
    }
    /// <summary>
    /// Only this property's binding is removed.
    /// </summary>
    public void Dispose() => this.RemoveBinding(CarFinanceQuestionViewModelProperty);
}
