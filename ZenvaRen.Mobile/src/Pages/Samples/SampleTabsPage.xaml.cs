/*
 * Subscribes on each appearance to the view model's ShouldGoBack stream and pops this page off the
 * navigation stack when it emits.
 */
using System;
using ZenvaRen.Core.ViewModels.Samples;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Reactive;

namespace ZenvaRen.Mobile.Pages.Samples;

public partial class SampleTabsPage : ScrollingPage
{
  public SampleTabsPage()
    : base(typeof(SampleTabsPageViewModel))
  {
    InitializeComponent();
  }

  protected override void OnAppearing()
  {
    base.OnAppearing();
    // The subscription is registered through AddToDisposables, and its handler runs on the context
    // captured during OnAppearing.
    AddToDisposables(GetViewModel<SampleTabsPageViewModel>().ShouldGoBack.ObserveOn(SynchronizationContext.Current).Subscribe(_ =>
    {
      Navigation.PopAsync();
    }));
  }
}
