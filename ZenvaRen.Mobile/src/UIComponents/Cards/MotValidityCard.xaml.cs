/*
 * Card whose compiled layout gets its data through a bindable Mot property holding a MotViewModel.
 */
using ZenvaRen.Core.ViewModels;

namespace ZenvaRen.Mobile.UIComponents.Cards;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MotValidityCard : ValidityCard
{
	/// <summary>
	/// No default value is given, so Mot reads null until it is set or bound.
	/// </summary>
	public static readonly BindableProperty MotProperty = BindableProperty.Create(
		nameof(Mot),
		typeof(MotViewModel),
		typeof(MotValidityCard));

	public MotValidityCard()
	{
		InitializeComponent();
	}

	public MotViewModel Mot
	{
		get => (MotViewModel)GetValue(MotProperty);
		set => SetValue(MotProperty, value);
	}
}
