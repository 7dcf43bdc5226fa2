#if IOS || ANDROID || MACCATALYST
using CommunityToolkit.Maui.Views;
#endif

using ZenvaRen.Core.ViewModels.VehicleResearcher;

using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher
{
	/// <summary>A page for researching the history of a vehicle.</summary>
	public partial class VehicleHistoryVehicleResearcherPage : VehicleHistoryVehicleResearcherBasePage
	{
		/// <summary>Builds the vehicle details section bound to the page's view model.</summary>
		private View CreateVehicleDetailsView()
		{
			var closeButton = new Button();
			closeButton.SetBinding(Button.CommandProperty, nameof(VehicleHistoryVehicleResearcherViewModel.CloseCommand));

			var historyButton = new Button();
			historyButton.SetBinding(Button.CommandProperty, nameof(VehicleHistoryVehicleResearcherViewModel.SwitchToVehicleHistoryCommand));

			var tabBar = new HorizontalStackLayout();
			tabBar.SetBinding(BindableLayout.ItemsSourceProperty, nameof(VehicleHistoryVehicleResearcherViewModel.TabBarCommands));

			var registrationEntry = new Entry();
			registrationEntry.SetBinding(Entry.TextProperty, "VehicleViewModel.Registration");

			var details = new VerticalStackLayout
			{
				closeButton,
				historyButton,
				tabBar,
				registrationEntry,
				CreateBoundLabel("VehicleViewModel.Make"),
				CreateBoundLabel("VehicleViewModel.Model"),
				CreateBoundLabel("VehicleViewModel.Colour"),
				CreateBoundLabel("VehicleViewModel.Fuel"),
				CreateBoundLabel("VehicleViewModel.CO2Emissions"),
				CreateBoundLabel("VehicleViewModel.CylinderCapacity"),
				CreateBoundLabel("VehicleViewModel.ExportMarker"),
				CreateBoundLabel("VehicleViewModel.VehicleTypeApproval"),
				CreateBoundLabel("VehicleViewModel.WheelPlan"),
				CreateBoundLabel("VehicleViewModel.RegistrationDate"),
				CreateBoundLabel("VehicleViewModel.TaxDueDate"),
				CreateBoundLabel("VehicleViewModel.MotExpiryDate"),
			};

			return details;
		}

		private static Label CreateBoundLabel(string path)
		{
			var label = new Label();
			label.SetBinding(Label.TextProperty, path);
			return label;
		}
	}
}
