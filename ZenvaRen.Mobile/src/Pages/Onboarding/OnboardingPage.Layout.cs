/*
 * Builds the onboarding page in code. Three item templates sit behind a selector for a carousel
 * that is bound to Items and Position and cannot be swiped. Below it, back and next buttons hide
 * at the first and last positions.
 */
using ZenvaRen.Core.ViewModels.Onboarding;
using CommunityToolkit.Maui.Core.Views;
using CommunityToolkit.Maui.Converters;
using Color = Microsoft.Maui.Graphics.Color;
using ZenvaRen.Mobile.Pages;
using ZenvaRen.Mobile.Effects;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.Views.Common;
using ZenvaRen.Mobile.Views.Onboarding;

namespace ZenvaRen.Mobile.Pages.Onboarding;

public partial class OnboardingPage : BaseContentPage
{
    private OnboardingPage onboardingPage;
    private ActivateCurrentItemCarouselView carouselView;
    private IndicatorView indicatorView;

    private void InitializeComponent()
    {
        onboardingPage = this;
        StyleId ??= "onboardingPage";
        carouselView = new ActivateCurrentItemCarouselView { StyleId = "carouselView" };
        indicatorView = new IndicatorView { StyleId = "indicatorView" };

        BackgroundColor = GetResource<Color>("MonoBlack");

        var assetTemplate = new DataTemplate(CreateAssetItemView);
        Resources.Add("AssetTemplate", assetTemplate);
        var letsGetStartedTemplate = new DataTemplate(CreateLetsGetStartedItemView);
        Resources.Add("LetsGetStartedTemplate", letsGetStartedTemplate);
        var notificationTemplate = new DataTemplate(CreateNotificationItemView);
        Resources.Add("NotificationTemplate", notificationTemplate);

        var onboardingSelector = new OnboardingDataTemplateSelector
        {
            AssetTemplate = assetTemplate,
            LetsGetStartedTemplate = letsGetStartedTemplate,
            NotificationTemplate = notificationTemplate
        };
        Resources.Add("OnboardingSelector", onboardingSelector);

        var invertedBoolConverter = new InvertedBoolConverter();
        Resources.Add("InvertedBoolConverter", invertedBoolConverter);

        var grid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            },
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Auto)
            },
            IgnoreSafeArea = true,
            RowSpacing = 20
        };
        grid.SetValue(SafeAreaPaddingEffect.ApplyIOSSafeAreaAsPaddingProperty, SafeAreaPadding.All);

        Grid.SetColumnSpan(carouselView, 3);
        carouselView.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
        carouselView.IndicatorView = indicatorView;
        carouselView.SetBinding(BaseCarouselView.IsActiveProperty, "IsActive");
        carouselView.IsBounceEnabled = false;
        carouselView.IsSwipeEnabled = false;
        carouselView.ItemTemplate = onboardingSelector;
        carouselView.SetBinding(ItemsView.ItemsSourceProperty, "Items");
        carouselView.Loop = false;
        carouselView.SetBinding(CarouselView.PositionProperty, "Position");
        carouselView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
        grid.Children.Add(carouselView);

        var backButton = new SecondaryButton
        {
            Margin = new Thickness(16, 0, 0, 16),
            HorizontalOptions = LayoutOptions.Start
        };
        Grid.SetRow(backButton, 1);
        backButton.SetBinding(Button.CommandProperty, "BackCommand");
        backButton.SetBinding(VisualElement.IsVisibleProperty, "FirstPositionReached", converter: invertedBoolConverter);
        backButton.SetBinding(Button.TextProperty, "BackCommand.Name");
        backButton.SetValue(SecondaryButton.VariantProperty, SecondaryButtonVariants.White_IconLeft);
        grid.Children.Add(backButton);

        Grid.SetRow(indicatorView, 1);
        Grid.SetColumn(indicatorView, 1);
        indicatorView.Margin = new Thickness(0, 0, 0, 16);
        indicatorView.Style = GetResource<Style>("IndicatorStyle");
        indicatorView.VerticalOptions = LayoutOptions.Center;
        indicatorView.IndicatorTemplate = new DataTemplate(CreateIndicatorItemView);
        grid.Children.Add(indicatorView);

        var nextButton = new SecondaryButton
        {
            Margin = new Thickness(0, 0, 16, 16),
            HorizontalOptions = LayoutOptions.End
        };
        Grid.SetRow(nextButton, 1);
        Grid.SetColumn(nextButton, 2);
        nextButton.SetBinding(Button.CommandProperty, "NextCommand");
        nextButton.SetBinding(VisualElement.IsVisibleProperty, "LastPositionReached", converter: invertedBoolConverter);
        nextButton.SetBinding(Button.TextProperty, "NextCommand.Name");
        nextButton.SetValue(SecondaryButton.VariantProperty, SecondaryButtonVariants.White_IconRight);
        grid.Children.Add(nextButton);

        Content = grid;
    }

    private T GetResource<T>(string key)
    {
        // Page resources are checked first, then the application's.
        if (!Resources.TryGetValue(key, out var value))
            Application.Current?.Resources.TryGetValue(key, out value);
        return (T)value;
    }
}
