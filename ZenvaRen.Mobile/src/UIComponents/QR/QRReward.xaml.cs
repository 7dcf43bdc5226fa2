/*
 * A content view that shows a reward's title, code, reward date and expiry date, plus a loading
 * flag, all as bindable properties. It also switches on its animation view half a second after it
 * is built. The constructor starts that delayed switch without awaiting it.
 */
namespace ZenvaRen.Mobile.UIComponents.QR;

using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

public partial class QRReward : ContentView
{
	/// <summary>
	/// Each property defaults to two-way binding, so a value set on the view is also written back
	/// to the bound source.
	/// </summary>
	public static readonly BindableProperty LoadingProperty = BindableProperty.Create(nameof(Loading), typeof(bool), typeof(QRReward), defaultBindingMode: BindingMode.TwoWay);
	public static readonly BindableProperty RewardDateProperty = BindableProperty.Create(nameof(RewardDate), typeof(DateTime), typeof(QRReward), defaultBindingMode: BindingMode.TwoWay);
	public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(QRReward), defaultBindingMode: BindingMode.TwoWay);
	public static readonly BindableProperty ExpireDateProperty = BindableProperty.Create(nameof(ExpireDate), typeof(DateTime), typeof(QRReward), defaultBindingMode: BindingMode.TwoWay);
	public static readonly BindableProperty CodeProperty = BindableProperty.Create(nameof(Code), typeof(string), typeof(QRReward), defaultBindingMode: BindingMode.TwoWay);

	public QRReward()
	{
		this.InitializeComponent();
		// The task is discarded so that the constructor returns at once instead of waiting out the
		// delay.
		_ = this.PlayAnimationAsync();
	}

	public bool Loading
	{
		get => (bool)this.GetValue(QRReward.LoadingProperty);

		set => this.SetValue(QRReward.LoadingProperty, value);
	}

	public DateTime RewardDate
	{
		get => (DateTime)this.GetValue(QRReward.RewardDateProperty);

		set => this.SetValue(QRReward.RewardDateProperty, value);
	}

	public string Title
	{
		get => (string)this.GetValue(QRReward.TitleProperty);

		set => this.SetValue(QRReward.TitleProperty, value);
	}

	public DateTime ExpireDate
	{
		get => (DateTime)this.GetValue(QRReward.ExpireDateProperty);

		set => this.SetValue(QRReward.ExpireDateProperty, value);
	}

	public string Code
	{
		get => (string)this.GetValue(QRReward.CodeProperty);

		set => this.SetValue(QRReward.CodeProperty, value);
	}

	public async Task PlayAnimationAsync()
	{
		// The animation stays off for the first 500 ms. A later call only waits again and sets the
		// same flag to true.
		await Task.Delay(500);
		this.animationView.IsAnimationEnabled = true;
	}
}
