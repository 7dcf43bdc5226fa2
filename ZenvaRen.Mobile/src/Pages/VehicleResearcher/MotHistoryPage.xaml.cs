/*
 * Page that builds a MotHistoryViewModel from the given vehicle view model and pops itself off the
 * navigation stack whenever that view model's GoBack stream emits.
 */
namespace ZenvaRen.Mobile.Pages.VehicleResearcher;

using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.VehicleResearcher;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;

public partial class MotHistoryPage : BaseContentPage
{
    public MotHistoryPage(VehicleViewModel vehicleViewModel) : base(new MotHistoryViewModel(vehicleViewModel))
    {
        InitializeComponent();
    }

    protected override string PageName => Core.Analytics.TrackingEvents.VehicleHistory.ScreenViews
        .VehicleHistoryFullMotHistory;

    /// <inheritdoc />
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // A new subscription is made on each appearance; ObserveOn uses the synchronization
        // context current at this call, so PopAsync runs on that context rather than the emitting
        // thread.
        AddToDisposables(
            this.GetViewModel<MotHistoryViewModel>().GoBack
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ => Navigation.PopAsync()));
    }
}
