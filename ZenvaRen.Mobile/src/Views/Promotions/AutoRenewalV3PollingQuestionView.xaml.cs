/*
 * A MAUI view that exposes an AutoRenewalQuestionV3ViewModel as a one-way bindable property, loads
 * its XAML when constructed and removes that binding when disposed.
 */
using CommunityToolkit.Maui.Converters;
using ZenvaRen.Core;
using ZenvaRen.Core.ViewModels.Polling;
using ZenvaRen.Mobile.UIComponents.Buttons;

namespace ZenvaRen.Mobile.Views.Promotions;

public partial class AutoRenewalV3PollingQuestionView : ContentView, IDisposable
{
	/// <summary>
	/// One-way: the view reads the view model from its source but never writes it back.
	/// </summary>
	public static readonly BindableProperty AutoRenewalQuestionV3ViewModelProperty =
		BindableProperty.Create(
			 nameof(AutoRenewalQuestionV3ViewModel),
			 typeof(AutoRenewalQuestionV3ViewModel),
			 typeof(AutoRenewalV3PollingQuestionView),
			 defaultBindingMode: BindingMode.OneWay
		);

    public AutoRenewalV3PollingQuestionView()
	{
		InitializeComponent();
	}

	public AutoRenewalQuestionV3ViewModel AutoRenewalQuestionV3ViewModel
	{
		get => (AutoRenewalQuestionV3ViewModel)GetValue(AutoRenewalQuestionV3ViewModelProperty);
		set => SetValue(AutoRenewalQuestionV3ViewModelProperty, value);
	}

	public void Dispose()
	{
		// Detaches the binding so its source stops updating this view after disposal.
		RemoveBinding(AutoRenewalQuestionV3ViewModelProperty);
	}
}
