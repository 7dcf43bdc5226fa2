/*
 * Builds the vehicle history page in code: a navigation bar with a close button and tab bar,
 * accordions for vehicle, tax and MOT details, a save-reminder checkbox and a valuation panel.
 * These are bound by string paths against the page's BindingContext and handed to ScrollingPage
 * through its bindable properties.
 */
using System.Collections.Generic;
using CommunityToolkit.Maui.Converters;
using ZenvaRen.Core;
using ZenvaRen.Mobile.Converters;
using ZenvaRen.Mobile.UIComponents.Accordions;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.UIComponents.Cards;
using ZenvaRen.Mobile.UIComponents.Dividers;
using ZenvaRen.Mobile.UIComponents.Selection;
using ZenvaRen.Mobile.Views.Common;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using TabBar = ZenvaRen.Mobile.UIComponents.Tabs.TabBar;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher;

public partial class VehicleHistoryVehicleResearcherPage : VehicleHistoryVehicleResearcherBasePage
{
    private void InitializeComponent()
    {
        var isListNotNullOrEmptyConverter = new IsListNotNullOrEmptyConverter();
        var valueToFormattedStringConverter = new ValueToFormattedStringConverter();
        var dateTimeToBoolIsTodayOrFutureConverter = new DateTimeToBoolIsTodayOrFutureConverter();

        Resources = new ResourceDictionary
        {
            { "IsListNotNullOrEmptyConverter", isListNotNullOrEmptyConverter },
            { "ValueToFormattedStringConverter", valueToFormattedStringConverter },
            { "DateTimeToBoolIsTodayOrFutureConverter", dateTimeToBoolIsTodayOrFutureConverter },
        };
        BackgroundColor = (Color)FindStaticResource("MonoWhite");

        var navigationBarLayout = new VerticalStackLayout { IgnoreSafeArea = true };
        var navigationBar = new CustomNavigationBar();
        navigationBar.SetBinding(CustomNavigationBar.TitleProperty, new Binding("VehicleViewModel.Registration", stringFormat: Strings.VehicleRegistrationTitle));
        var closeButton = new TertiaryButton();
        closeButton.SetBinding(Button.CommandProperty, new Binding("CloseCommand"));
        closeButton.Style = (Style)FindStaticResource("CloseButton");
        navigationBar.SetValue(CustomNavigationBar.RightBarItemProperty, closeButton);
        navigationBarLayout.Children.Add(navigationBar);
        var tabBar = new TabBar();
        tabBar.SetBinding(TabBar.ActiveTabProperty, new Binding("SwitchToVehicleHistoryCommand"));
        tabBar.SetBinding(TabBar.TabsProperty, new Binding("TabBarCommands"));
        navigationBarLayout.Children.Add(tabBar);
        SetValue(ScrollingPage.NavigationBarProperty, navigationBarLayout);

        var pageContent = new StackLayout
        {
            Padding = new Thickness(0, 32, 0, -400),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Spacing = 32,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        var accordions = new StackLayout
        {
            Padding = new Thickness(16, 0),
            Spacing = 10,
        };

        var vehicleDetailsHeader = new AccordionHeader();
        vehicleDetailsHeader.SetValue(AccordionHeader.TitleProperty, Strings.VehicleDetails);
        var vehicleDetails = new StackLayout
        {
            Padding = new Thickness(0, 8),
            Spacing = 24,
        };
        vehicleDetails.Children.Add(CreateProductDetail(Strings.Make, new Binding("VehicleViewModel.Make", converter: valueToFormattedStringConverter)));
        vehicleDetails.Children.Add(CreateDarkLine());
        vehicleDetails.Children.Add(CreateProductDetail(Strings.Model, new Binding("VehicleViewModel.Model", converter: valueToFormattedStringConverter)));
        vehicleDetails.Children.Add(CreateDarkLine());
        vehicleDetails.Children.Add(CreateProductDetail(Strings.Colour, new Binding("VehicleViewModel.Colour", converter: valueToFormattedStringConverter)));
        vehicleDetails.Children.Add(CreateDarkLine());
        vehicleDetails.Children.Add(CreateProductDetail(Strings.Fuel, new Binding("VehicleViewModel.Fuel", converter: valueToFormattedStringConverter)));
        vehicleDetails.Children.Add(CreateDarkLine());
        vehicleDetails.Children.Add(CreateProductDetail(Strings.CO2Emissions, new Binding("VehicleViewModel.CO2Emissions", converter: valueToFormattedStringConverter)));
        vehicleDetails.Children.Add(CreateDarkLine());
        vehicleDetails.Children.Add(CreateProductDetail(Strings.EngineSize, new Binding("VehicleViewModel.CylinderCapacity", converter: valueToFormattedStringConverter, converterParameter: Strings.EngineSizeFormat)));
        vehicleDetails.Children.Add(CreateDarkLine());
        vehicleDetails.Children.Add(CreateProductDetail(Strings.ExportMarker, new Binding("VehicleViewModel.ExportMarker", converter: valueToFormattedStringConverter)));
        vehicleDetails.Children.Add(CreateDarkLine());
        vehicleDetails.Children.Add(CreateProductDetail(Strings.VehicleTypeApproval, new Binding("VehicleViewModel.VehicleTypeApproval", converter: valueToFormattedStringConverter)));
        vehicleDetails.Children.Add(CreateDarkLine());
        vehicleDetails.Children.Add(CreateProductDetail(Strings.WheelPlan, new Binding("VehicleViewModel.WheelPlan", converter: valueToFormattedStringConverter)));
        vehicleDetails.Children.Add(CreateDarkLine());
        vehicleDetails.Children.Add(CreateProductDetail(Strings.DateRegistered, new Binding("VehicleViewModel.RegistrationDate", converter: valueToFormattedStringConverter, stringFormat: Strings.DatePlaceholder)));
        vehicleDetailsHeader.SetValue(AccordionHeader.ExpandedContentProperty, vehicleDetails);
        accordions.Children.Add(vehicleDetailsHeader);

        var taxDetailsHeader = new AccordionHeader();
        taxDetailsHeader.SetValue(AccordionHeader.TitleProperty, Strings.TaxDetails);
        var taxDetails = new StackLayout { Spacing = 24 };
        var taxValidityCard = new ValidityCard();
        taxValidityCard.SetValue(ValidityCard.InvalidTitleProperty, Strings.TaxIsInalid);
        taxValidityCard.SetBinding(ValidityCard.IsValidProperty, new Binding("VehicleViewModel.TaxDueDate", converter: dateTimeToBoolIsTodayOrFutureConverter));
        taxValidityCard.SetBinding(ValidityCard.SubtitleProperty, new Binding("VehicleViewModel.TaxDueDate", converter: valueToFormattedStringConverter, stringFormat: Strings.DueWithDatePlaceholder));
        taxValidityCard.SetValue(ValidityCard.ValidTitleProperty, Strings.TaxIsValid);
        taxDetails.Children.Add(taxValidityCard);
        var sornDetail = new ProductDetail();
        sornDetail.SetValue(ProductDetail.TitleProperty, Strings.Sorn);
        var sornYesTrigger = new DataTrigger(typeof(ProductDetail))
        {
            Binding = new Binding("VehicleViewModel.IsSorn"),
            Value = "True",
            Setters =
            {
                new Setter { Property = ProductDetail.SubtitleProperty, Value = Strings.VehicleIsSornYes },
            },
        };
        sornDetail.Triggers.Add(sornYesTrigger);
        var sornNoTrigger = new DataTrigger(typeof(ProductDetail))
        {
            Binding = new Binding("VehicleViewModel.IsSorn"),
            Value = "False",
            Setters =
            {
                new Setter { Property = ProductDetail.SubtitleProperty, Value = Strings.VehicleIsSornNo },
            },
        };
        sornDetail.Triggers.Add(sornNoTrigger);
        taxDetails.Children.Add(sornDetail);
        taxDetailsHeader.SetValue(AccordionHeader.ExpandedContentProperty, taxDetails);
        accordions.Children.Add(taxDetailsHeader);

        var motDetailsHeader = new AccordionHeader();
        motDetailsHeader.SetValue(AccordionHeader.TitleProperty, Strings.MotDetails);
        var motDetails = new StackLayout { Spacing = 24 };
        var motValidityCard = new ValidityCard();
        motValidityCard.SetValue(ValidityCard.InvalidTitleProperty, Strings.MotIsInvalid);
        motValidityCard.SetBinding(ValidityCard.IsValidProperty, new Binding("VehicleViewModel.MotExpiryDate", converter: dateTimeToBoolIsTodayOrFutureConverter));
        motValidityCard.SetBinding(ValidityCard.SubtitleProperty, new Binding("VehicleViewModel.MotExpiryDate", converter: valueToFormattedStringConverter, stringFormat: Strings.DueWithDatePlaceholder));
        motValidityCard.SetValue(ValidityCard.ValidTitleProperty, Strings.MotIsValid);
        motDetails.Children.Add(motValidityCard);
        var motDivider = new Line();
        motDivider.SetValue(View.MarginProperty, new Thickness(0, 0, 0, -24));
        motDivider.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsMotDataAvailableForLastTwoYears"));
        motDivider.SetValue(Line.VariantProperty, LineVariants.Dark);
        motDetails.Children.Add(motDivider);
        var recentMots = new StackLayout();
        recentMots.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("MotsWithinLastTwoYears"));
        recentMots.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsMotDataAvailableForLastTwoYears"));
        recentMots.Spacing = 0;
        BindableLayout.SetItemTemplate(recentMots, new DataTemplate(new DataTemplates.MotValidityCardTemplate().LoadDataTemplate));
        motDetails.Children.Add(recentMots);
        var fullMotHistoryButton = new PrimaryButton();
        fullMotHistoryButton.SetBinding(Button.CommandProperty, new Binding("GetFullMotHistoryCommand"));
        fullMotHistoryButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("VehicleViewModel.MotData", converter: isListNotNullOrEmptyConverter));
        fullMotHistoryButton.SetValue(Button.TextProperty, Strings.GetFullMotHistory);
        fullMotHistoryButton.SetValue(PrimaryButton.VariantProperty, PrimaryButtonVariants.PrimaryWithIcon);
        motDetails.Children.Add(fullMotHistoryButton);
        motDetailsHeader.SetValue(AccordionHeader.ExpandedContentProperty, motDetails);
        accordions.Children.Add(motDetailsHeader);

        var saveReminderCheckbox = new Checkbox();
        saveReminderCheckbox.SetValue(View.MarginProperty, new Thickness(0, 16, 0, -6));
        saveReminderCheckbox.SetBinding(Checkbox.IsCheckedProperty, new Binding("IsSavedToMyProducts", BindingMode.TwoWay));
        var reminderSavedTrigger = new DataTrigger(typeof(Checkbox))
        {
            Binding = new Binding("IsSavedToMyProducts"),
            Value = "True",
            Setters =
            {
                new Setter { Property = Checkbox.TitleProperty, Value = Strings.VehicleResearcherReminderIsSaved },
            },
        };
        saveReminderCheckbox.Triggers.Add(reminderSavedTrigger);
        var reminderNotSavedTrigger = new DataTrigger(typeof(Checkbox))
        {
            Binding = new Binding("IsSavedToMyProducts"),
            Value = "False",
            Setters =
            {
                new Setter { Property = Checkbox.TitleProperty, Value = Strings.VehicleResearcherReminderIsNotSaved },
            },
        };
        saveReminderCheckbox.Triggers.Add(reminderNotSavedTrigger);
        accordions.Children.Add(saveReminderCheckbox);
        pageContent.Children.Add(accordions);

        var valuation = new StackLayout { Padding = new Thickness(16, 24) };
        valuation.BackgroundColor = (Color)FindStaticResource("MonoLightGrey");
        valuation.Spacing = 24;
        valuation.VerticalOptions = LayoutOptions.FillAndExpand;
        var valuationTitle = new Label
        {
            StyleClass = new List<string> { "MobileDefaultSemibold" },
        };
        valuationTitle.SetValue(Label.TextProperty, Strings.VehicleValuationTitle);
        valuation.Children.Add(valuationTitle);
        var valuationSubtitle = new Label
        {
            StyleClass = new List<string> { "MobileSmallRegular" },
        };
        valuationSubtitle.SetValue(Label.TextProperty, Strings.VehicleValuationSubtitle);
        valuation.Children.Add(valuationSubtitle);
        var valuationButton = new PrimaryButton();
        valuationButton.SetBinding(Button.CommandProperty, new Binding("GetVehicleValuationCommand"));
        valuationButton.SetValue(Button.TextProperty, Strings.VehicleValuationCommandName);
        valuationButton.SetValue(PrimaryButton.VariantProperty, PrimaryButtonVariants.PrimaryWithIcon);
        valuation.Children.Add(valuationButton);
        var bottomSpacer = new BoxView();
        bottomSpacer.SetValue(VisualElement.HeightRequestProperty, 400.0);
        valuation.Children.Add(bottomSpacer);
        pageContent.Children.Add(valuation);

        SetValue(ScrollingPage.PageContentProperty, pageContent);
    }

    private static ProductDetail CreateProductDetail(string title, BindingBase subtitle)
    {
        var productDetail = new ProductDetail();
        productDetail.SetValue(ProductDetail.TitleProperty, title);
        productDetail.SetBinding(ProductDetail.SubtitleProperty, subtitle);
        return productDetail;
    }

    private static Line CreateDarkLine()
    {
        var line = new Line();
        line.SetValue(Line.VariantProperty, LineVariants.Dark);
        return line;
    }

    /// <summary>
    /// Looks in the page's own resources first, then the application's; a key found in neither
    /// throws KeyNotFoundException, which stops the page being built.
    /// </summary>
    private object FindStaticResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }

        throw new KeyNotFoundException($"StaticResource not found for key {key}");
    }
}
