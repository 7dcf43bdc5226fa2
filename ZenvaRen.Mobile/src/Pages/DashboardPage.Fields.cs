using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Mobile.Pages.VehicleResearcher;
using ZenvaRen.Mobile.UIComponents.Cards;
using ZenvaRen.Mobile.UIComponents.Dividers;
using ZenvaRen.Mobile.UIComponents.Messages;
using ZenvaRen.Mobile.Views;

namespace ZenvaRen.Mobile.Pages;

/// <summary>
/// What a XAML file would declare for the dashboard that DashboardPage.2 builds in code: the named
/// elements and the item templates.
/// </summary>
public partial class DashboardPage
{
    private DashboardPage dashboardPage;
    private EmptyStateMessage addProductsPrompt;
    private EmptyStateMessage addDetailsPrompt;
    private EmptyStateMessage goToMyProductsPrompt;

    private object LoadReminderTemplate() => ReminderCard(new ReminderComponent(), ReminderComponent.DueDateReminderViewModelProperty);

    private object LoadSkeletonReminderTemplate() => ReminderCard(new SkeletonReminderComponent(), SkeletonReminderComponent.DueDateReminderViewModelProperty);

    private object LoadToolTemplate() => CreateToolCardTemplate().CreateContent();

    private object LoadMoreWaysToSaveTemplate() => MoreWaysToSaveCardTemplate.CreateContent();

    /// <summary>
    /// A reminder card bound to its reminder, over a separator.
    /// </summary>
    private static View ReminderCard(BaseContentView card, BindableProperty reminderProperty)
    {
        card.SetBinding(reminderProperty, ".");
        card.SetBinding(BaseContentView.IsActiveProperty, nameof(DueDateReminderViewModel.IsActive));
        return new VerticalStackLayout { card, new DashboardReminderCardsSeparator() };
    }

    private void GoToVehicleResearcherPage() => Navigation.PushAsync(new VehicleResearcherSearchPage());
}
