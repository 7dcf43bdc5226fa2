/*
 * A card view that exposes a date, a monthly reward status, a command and a command parameter as
 * bindable properties, so a page can supply them through data binding; the constructor builds the
 * view's compiled XAML content.
 */
using ZenvaRen.Core.Models.Rewards;
using System;
using System.Globalization;
using System.Windows.Input;

namespace ZenvaRen.Mobile.UIComponents.Cards;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class Calendar : ContentView {
	/// <summary>
	/// The default is read once when the static field is initialized, so an unbound Date keeps the
	/// day the type was first used, not the current day.
	/// </summary>
	public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime), typeof(Calendar), DateTime.Today);
	public DateTime Date {
		get => (DateTime)GetValue(DateProperty);
		set => SetValue(DateProperty, value);
	}

	public static readonly BindableProperty CalendarStateProperty = BindableProperty.Create(nameof(CalendarState), typeof(MonthlyRewardStatus), typeof(Calendar), MonthlyRewardStatus.Inactive);
	public MonthlyRewardStatus CalendarState {
		get => (MonthlyRewardStatus)GetValue(CalendarStateProperty);
		set => SetValue(CalendarStateProperty, value);
	}

	/// <summary>
	/// With a null default, Command stays null until a binding or caller sets it.
	/// </summary>
	public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(Calendar), default);
	public ICommand Command {
		get => (ICommand)GetValue(CommandProperty);
		set => SetValue(CommandProperty, value);
	}

	public static readonly BindableProperty CommandParameterProperty = BindableProperty.CreateAttached(nameof(CommandParameter), typeof(object), typeof(Calendar), default);
	public object CommandParameter {
		get => GetValue(CommandParameterProperty);
		set => SetValue(CommandParameterProperty, value);
	}

	public Calendar() {
		// Builds the child elements declared in the XAML; those elements exist only after this
		// call.
		InitializeComponent();
	}
}
