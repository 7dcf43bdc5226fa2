/*
 * Builds the dashboard's "more ways to save" card from a view model and reports the page's tab
 * identity. The card's policy type passes through a converter that is looked up by key, first in
 * the page's resources and then in the application's.
 */
using CommunityToolkit.Maui.Behaviors;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.Dashboard.Interfaces;
using ZenvaRen.Mobile.UIComponents.Cards;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.PlatformConfiguration;
using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Mobile.Pages;

public partial class DashboardPage : ScrollingPage, IMainTabbedPage
{
    private const VisiblePages MAX_PAGE = VisiblePages.Home;

    /// <summary>
    /// Always reports Home, because MAX_PAGE is a constant.
    /// </summary>
    public VisiblePages CurrentVisiblePage => MAX_PAGE;

    /// <summary>
    /// Each read of this property creates a new DataTemplate instance.
    /// </summary>
    private DataTemplate MoreWaysToSaveCardTemplate => new DataTemplate(() =>
    {
        var card = new DashboardMoreWaysToSave();
        card.SetBinding(DashboardMoreWaysToSave.TitleProperty, nameof(MoreWaysToSaveCardViewModel.Title));
        card.SetBinding(DashboardMoreWaysToSave.CTACommandProperty, nameof(MoreWaysToSaveCardViewModel.Command));
        card.SetBinding(DashboardMoreWaysToSave.DisclaimerProperty, nameof(MoreWaysToSaveCardViewModel.Disclaimer));
        card.SetBinding(DashboardMoreWaysToSave.ProductVariantProperty,
            new Binding(nameof(MoreWaysToSaveCardViewModel.PolicyType), converter: FindConverter("PolicyTypeToProductVariantConverter")));
        card.SetBinding(DashboardMoreWaysToSave.SubcopyProperty, nameof(MoreWaysToSaveCardViewModel.Subcopy));
        return card;
    });

    private IValueConverter FindConverter(string key)
    {
        // Page resources take precedence. A value found under the key that is not an
        // IValueConverter yields null.
        if (Resources.TryGetValue(key, out var value) || (Application.Current?.Resources.TryGetValue(key, out value) ?? false))
            return value as IValueConverter;
        return null;
    }
}
