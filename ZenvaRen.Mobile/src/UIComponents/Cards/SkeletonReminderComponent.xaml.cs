/*
 * A reminder card that, once activated, subscribes to its bound view model's edit requests and
 * navigates the root page to the policies screen for the requested product.
 * DueDateReminderViewModel must be set before activation, since OnActivated reads it without a
 * null check.
 */
using System.Reactive.Linq;
using CommunityToolkit.Maui.Behaviors;
using ZenvaRen.Core;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Views;

namespace ZenvaRen.Mobile.UIComponents.Cards;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SkeletonReminderComponent : BaseContentView
{
	public SkeletonReminderComponent()
	{
		InitializeComponent();
	}

	public static readonly BindableProperty DueDateReminderViewModelProperty =
		BindableProperty.Create(nameof(DueDateReminderViewModel), typeof(DueDateReminderViewModel), typeof(SkeletonReminderComponent), defaultBindingMode: BindingMode.OneWay);

	/// <summary>
	/// A view model for the Reminder Component
	/// </summary>
	public DueDateReminderViewModel DueDateReminderViewModel
	{
		get => (DueDateReminderViewModel)GetValue(DueDateReminderViewModelProperty);
		set => SetValue(DueDateReminderViewModelProperty, value);
	}

	protected override void OnActivated()
	{
		base.OnActivated();

		// Handlers run on the synchronization context captured at activation, so navigation
		// happens on that thread rather than on the emitting one.
		AddToDisposables(DueDateReminderViewModel.ShouldEditItem
		  .ObserveOn(System.Threading.SynchronizationContext.Current)
		  .Subscribe((ProductBaseViewModel productViewModel) =>
		  {
			  // When RootPage is null the request is silently dropped.
			  App.RootPage?.GoToMyPolicies(productViewModel, DueDateReminderViewModel.Type);
		  }));
	}
}
