/*
 * Shows a scrolling sample page backed by a NavigationalBaseViewModel, and pops the page off the
 * navigation stack whenever the view model's ShouldGoBack stream emits.
 */
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.Views.Common;
using System.Reactive.Linq;

namespace ZenvaRen.Mobile.Pages.Samples;

/// <summary>
/// Code-behind for <see cref="SampleDividersPage"/>.
/// </summary>
public partial class SampleDividersPage : ScrollingPage
{
    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public SampleDividersPage() : base(typeof(NavigationalBaseViewModel))
    {
        InitializeComponent();
    }

    #endregion Constructors

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // ObserveOn uses the synchronization context that is current when OnAppearing runs, so
        // PopAsync is invoked on that context rather than on whatever thread ShouldGoBack emits
        // from.
        AddToDisposables(GetViewModel<NavigationalBaseViewModel>()
            .ShouldGoBack.ObserveOn(SynchronizationContext.Current)
            .Subscribe(_ => Navigation.PopAsync()));
    }
}
