/*
 * Renders report groups from code: each group shows a light-grey section header titled by its
 * Name, with its reports stacked below using a supplied item template.
 */
using ZenvaRen.Core.ViewModels.Pages.VehicleResearcher;
using ZenvaRen.Mobile.UIComponents.Headers;
using ZenvaRen.Mobile.ViewModels.Pages.VehicleResearcher;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class VehicleHistoryVehicleResearcherPage : VehicleHistoryVehicleResearcherBasePage
{
    public VehicleHistoryVehicleResearcherPage()
    {
        InitializeComponent();
    }

    private static DataTemplate CreateReportGroupTemplate(DataTemplate reportTemplate)
    {
        // The factory runs once per item, so each group gets fresh view instances.
        return new DataTemplate(() => CreateReportGroupView(reportTemplate));
    }

    private static View CreateReportGroupView(DataTemplate reportTemplate)
    {
        // The negative horizontal margin widens the header 16 units past the container's edges on
        // each side.
        var pageSection = new PageSection()
        {
            Margin = new Thickness(-16, 0),
        };
        pageSection.SetValue(PageSection.VariantProperty, PageSectionVariants.LightGrey);
        pageSection.SetBinding(PageSection.TitleProperty, "Name");

        var reportsLayout = new StackLayout()
        {
            Spacing = 24,
        };
        // Path "." binds the group object itself, so each group must be an enumerable of reports.
        reportsLayout.SetBinding(BindableLayout.ItemsSourceProperty, ".");
        BindableLayout.SetItemTemplate(reportsLayout, reportTemplate);

        return new StackLayout()
        {
            Spacing = 0,
            Children =
            {
                pageSection,
                reportsLayout,
            },
        };
    }

    /// <summary>
    /// The cast throws if ViewModel holds any other non-null type.
    /// </summary>
    private VmVehicleHistoryVehicleResearcher Vm => (VmVehicleHistoryVehicleResearcher)ViewModel;
}
