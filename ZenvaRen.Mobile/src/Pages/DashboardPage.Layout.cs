/*
 * Builds the dashboard view in code by registering converters and reminder templates, then adding
 * a navigation bar and the reminders, tools and savings sections bound to DashboardViewModel.
 */
using CommunityToolkit.Maui.Converters;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Mobile.UIComponents.Cards;
using ZenvaRen.Mobile.UIComponents.Cards.Converters;
using ZenvaRen.Mobile.UIComponents.Dividers;
using ZenvaRen.Mobile.UIComponents.Headers;
using ZenvaRen.Mobile.UIComponents.Messages;
using ZenvaRen.Mobile.Views.Common;
using ZenvaRen.Core;

using Colors = Microsoft.Maui.Graphics.Colors;

namespace ZenvaRen.Mobile.Pages;

public partial class DashboardPage : ScrollingPage, IMainTabbedPage
{
    /// <summary>
    /// Each prompt compares DashboardProductState with its own enum value, so only the prompt that
    /// matches the state is shown.
    /// </summary>
    private void InitializeComponent()
    {
        dashboardPage = this;
        StyleId ??= "dashboardPage";

        var isListNotNullOrEmptyConverter = new IsListNotNullOrEmptyConverter();
        var isEqualConverter = new IsEqualConverter();

        var converters = new ResourceDictionary
        {
            { "PolicyTypeToProductVariantConverter", new PolicyTypeToProductVariantConverter() },
            { "IsListNotNullOrEmptyConverter", isListNotNullOrEmptyConverter },
            { "IsEqualConverter", isEqualConverter },
            { "InvertedBoolConverter", new InvertedBoolConverter() }
        };
        Resources.Add(converters);

        var skeletonReminderTemplate = new DataTemplate(LoadSkeletonReminderTemplate);
        Resources.Add("SkeletonReminderTemplate", skeletonReminderTemplate);

        var reminderTemplate = new DataTemplate(LoadReminderTemplate);
        Resources.Add("ReminderTemplate", reminderTemplate);

        var templateSelector = new DashboardCardDataTemplateSelector
        {
            ReminderTemplate = reminderTemplate,
            SkeletonReminderTemplate = skeletonReminderTemplate
        };
        Resources.Add("DashboardCardDataTemplateSelector", templateSelector);

        var navigationBar = new CustomNavigationBar();
        navigationBar.SetBinding(CustomNavigationBar.TitleProperty, nameof(DashboardViewModel.WelcomeTitle));
        navigationBar.SetValue(CustomNavigationBar.TitleSizeProperty, NavigationBarTitleSize.Large);
        SetValue(NavigationBarProperty, navigationBar);

        var pageContent = new VerticalStackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand
        };

        // Reminders
        var remindersSection = new VerticalStackLayout { Spacing = 8 };

        var remindersHeader = new PageSection();
        remindersHeader.SetValue(PageSection.TitleProperty, "Reminders");
        remindersSection.Children.Add(remindersHeader);

        addProductsPrompt = new EmptyStateMessage { Margin = new Thickness(16) };
        addProductsPrompt.StyleId ??= "addProductsPrompt";
        addProductsPrompt.SetValue(EmptyStateMessage.TitleProperty, Strings.DashboardPromptNoRemindersAddedTitle);
        addProductsPrompt.SetBinding(EmptyStateMessage.ButtonCommandProperty, nameof(DashboardViewModel.GoToAddNewProductsPageCommand));
        addProductsPrompt.SetValue(EmptyStateMessage.ButtonTextProperty, Strings.DashboardPromptNoRemindersAddedCallToAction);
        addProductsPrompt.SetBinding(IsVisibleProperty, new Binding(nameof(DashboardViewModel.DashboardProductState), converter: isEqualConverter, converterParameter: DashboardProductState.NoRemindersAdded));
        addProductsPrompt.SetValue(EmptyStateMessage.SubtitleProperty, Strings.DashboardPromptNoRemindersAddedSubtitle);
        remindersSection.Children.Add(addProductsPrompt);

        addDetailsPrompt = new EmptyStateMessage { Margin = new Thickness(16) };
        addDetailsPrompt.StyleId ??= "addDetailsPrompt";
        addDetailsPrompt.SetValue(EmptyStateMessage.TitleProperty, Strings.DashboardPromptNoReminderDatesAddedTitle);
        addDetailsPrompt.SetBinding(EmptyStateMessage.ButtonCommandProperty, nameof(DashboardViewModel.GoToMyProductsPageCommand));
        addDetailsPrompt.SetValue(EmptyStateMessage.ButtonTextProperty, Strings.DashboardPromptNoReminderDatesAddedCallToAction);
        addDetailsPrompt.SetBinding(IsVisibleProperty, new Binding(nameof(DashboardViewModel.DashboardProductState), converter: isEqualConverter, converterParameter: DashboardProductState.NoReminderDatesAdded));
        addDetailsPrompt.SetValue(EmptyStateMessage.SubtitleProperty, Strings.DashboardPromptNoReminderDatesAddedSubtitle);
        remindersSection.Children.Add(addDetailsPrompt);

        goToMyProductsPrompt = new EmptyStateMessage { Margin = new Thickness(16) };
        goToMyProductsPrompt.StyleId ??= "goToMyProductsPrompt";
        goToMyProductsPrompt.SetValue(EmptyStateMessage.TitleProperty, Strings.DashboardPromptUrgentRemindersOnlyTitle);
        goToMyProductsPrompt.SetBinding(EmptyStateMessage.ButtonCommandProperty, nameof(DashboardViewModel.GoToMyProductsPageCommand));
        goToMyProductsPrompt.SetValue(EmptyStateMessage.ButtonTextProperty, Strings.DashboardPromptUrgentRemindersOnlyCallToAction);
        goToMyProductsPrompt.SetBinding(IsVisibleProperty, new Binding(nameof(DashboardViewModel.DashboardProductState), converter: isEqualConverter, converterParameter: DashboardProductState.UrgentRemindersOnly));
        goToMyProductsPrompt.SetValue(EmptyStateMessage.SubtitleProperty, Strings.DashboardPromptUrgentRemindersOnlySubtitle);
        remindersSection.Children.Add(goToMyProductsPrompt);

        var remindersList = new VerticalStackLayout { Padding = new Thickness(16, 0) };
        BindableLayout.SetItemTemplateSelector(remindersList, templateSelector);
        remindersList.SetBinding(BindableLayout.ItemsSourceProperty, nameof(DashboardViewModel.SortedReminders));
        remindersSection.Children.Add(remindersList);

        pageContent.Children.Add(remindersSection);

        // Tools
        var toolsSection = new VerticalStackLayout();

        var toolsDivider = new Line { Margin = new Thickness(16, 32, 16, 0) };
        toolsDivider.SetValue(Line.VariantProperty, LineVariants.White);
        toolsSection.Children.Add(toolsDivider);

        var toolsHeader = new PageSection();
        toolsHeader.SetValue(PageSection.TitleProperty, Strings.Tools);
        toolsSection.Children.Add(toolsHeader);

        var toolsList = new VerticalStackLayout
        {
            Padding = new Thickness(16, 8, 16, 0),
            Spacing = 16
        };
        toolsList.SetBinding(BindableLayout.ItemsSourceProperty, nameof(DashboardViewModel.Tools));
        BindableLayout.SetItemTemplate(toolsList, new DataTemplate(LoadToolTemplate));
        toolsSection.Children.Add(toolsList);

        pageContent.Children.Add(toolsSection);

        // More ways to save
        var moreWaysToSaveSection = new VerticalStackLayout();
        moreWaysToSaveSection.SetBinding(IsVisibleProperty, new Binding(nameof(DashboardViewModel.MoreWaysToSaveCards), converter: isListNotNullOrEmptyConverter));

        var moreWaysToSaveDivider = new Line { Margin = new Thickness(16, 32, 16, 0) };
        moreWaysToSaveDivider.SetValue(Line.VariantProperty, LineVariants.White);
        moreWaysToSaveSection.Children.Add(moreWaysToSaveDivider);

        var moreWaysToSaveHeader = new PageSection();
        moreWaysToSaveHeader.SetValue(PageSection.TitleProperty, Strings.MoreWaysToSave);
        moreWaysToSaveSection.Children.Add(moreWaysToSaveHeader);

        var moreWaysToSaveList = new VerticalStackLayout
        {
            Padding = new Thickness(16, 8, 16, 0),
            Spacing = 28
        };
        moreWaysToSaveList.SetBinding(BindableLayout.ItemsSourceProperty, nameof(DashboardViewModel.MoreWaysToSaveCards));
        BindableLayout.SetItemTemplate(moreWaysToSaveList, new DataTemplate(LoadMoreWaysToSaveTemplate));
        moreWaysToSaveSection.Children.Add(moreWaysToSaveList);

        pageContent.Children.Add(moreWaysToSaveSection);

        SetValue(PageContentProperty, pageContent);
    }
}
