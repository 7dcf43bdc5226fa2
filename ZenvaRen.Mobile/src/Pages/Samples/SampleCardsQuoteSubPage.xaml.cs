/*
 * Shows a scrolling page backed by a view model built from the given component type, and pops
 * itself off the navigation stack each time that view model's ShouldGoBack stream emits.
 */
using Autofac;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Samples;
using System.Reactive.Linq;
using CommunityToolkit.Maui.Core.Extensions;

namespace ZenvaRen.Mobile.Pages.Samples;

public partial class SampleCardsQuoteSubPage : ScrollingPage
{
	public SampleCardsQuoteSubPage(ComponentType componentType) : base(new SampleCardsQuoteSubPageViewModel(componentType))
	{
		InitializeComponent();
	}

	protected override void OnAppearing()
	{
	    base.OnAppearing();

        // ObserveOn the current synchronization context sends each emission back to the thread
        // that ran OnAppearing before navigating, and the subscription is handed to the base
        // page's disposables.
        AddToDisposables(this
            .GetViewModel<SampleCardsQuoteSubPageViewModel>()
            .ShouldGoBack
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ =>
            {
                Navigation.PopAsync();
            }));
    }
}
