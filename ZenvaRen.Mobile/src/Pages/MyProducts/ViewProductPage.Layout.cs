/*
 * Builds the product detail page in code: one template per product kind feeds a selector that
 * renders each ProductDataTemplateSource item inside ProductContainer, below a header box coloured
 * from the product.
 */
#nullable disable
using ZenvaRen.Mobile.Automation;
using ZenvaRen.Mobile.Converters;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.UIComponents.Converters;
using ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;
using ZenvaRen.Mobile.UIComponents.Headers;
using ZenvaRen.Mobile.Views.Common;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Diagnostics.CodeAnalysis;

namespace ZenvaRen.Mobile.Pages.MyProducts;

public partial class ViewProductPage : ScrollingPage
{
    /// <summary>
    /// The page content's -400 top padding offsets the 400-high coloured header box.
    /// </summary>
    [MemberNotNull(nameof(viewProductPage))]
    [MemberNotNull(nameof(ProductContainer))]
    private void InitializeComponent()
    {
        viewProductPage = this;
        ProductContainer = new StackLayout();

        BackgroundColor = (Color)Application.Current.Resources["MonoWhite"];

        var productVariantConverter = new InsuranceProductTypeViewModelToProductVariantConverter();
        Resources.Add("InsuranceProductTypeViewModelToProductVariantConverter", productVariantConverter);

        var primaryColourConverter = new MultiConverter();
        primaryColourConverter.Add(new InsuranceProductTypeViewModelToProductVariantConverter());
        primaryColourConverter.Add(new ProductVariantToPrimaryColourConverter());
        Resources.Add("ProductViewModelToPrimaryColourConverter", primaryColourConverter);

        var vehicleProductTemplate = new DataTemplate();
        vehicleProductTemplate.LoadTemplate = new VehicleProductTemplateLoader { root = this, parentValues = new object[] { vehicleProductTemplate, this } }.LoadDataTemplate;
        Resources.Add("VehicleProductTemplate", vehicleProductTemplate);

        var homeProductTemplate = new DataTemplate();
        homeProductTemplate.LoadTemplate = new HomeProductTemplateLoader { root = this, parentValues = new object[] { homeProductTemplate, this } }.LoadDataTemplate;
        Resources.Add("HomeProductTemplate", homeProductTemplate);

        var petProductTemplate = new DataTemplate();
        petProductTemplate.LoadTemplate = new PetProductTemplateLoader { root = this, parentValues = new object[] { petProductTemplate, this } }.LoadDataTemplate;
        Resources.Add("PetProductTemplate", petProductTemplate);

        var travelProductTemplate = new DataTemplate();
        travelProductTemplate.LoadTemplate = new TravelProductTemplateLoader { root = this, parentValues = new object[] { travelProductTemplate, this } }.LoadDataTemplate;
        Resources.Add("TravelProductTemplate", travelProductTemplate);

        var mortgageProductTemplate = new DataTemplate();
        mortgageProductTemplate.LoadTemplate = new MortgageProductTemplateLoader { root = this, parentValues = new object[] { mortgageProductTemplate, this } }.LoadDataTemplate;
        Resources.Add("MortgageProductTemplate", mortgageProductTemplate);

        var energyProductTemplate = new DataTemplate();
        energyProductTemplate.LoadTemplate = new EnergyProductTemplateLoader { root = this, parentValues = new object[] { energyProductTemplate, this } }.LoadDataTemplate;
        Resources.Add("EnergyProductTemplate", energyProductTemplate);

        var mobileContractProductTemplate = new DataTemplate();
        mobileContractProductTemplate.LoadTemplate = new MobileContractProductTemplateLoader { root = this, parentValues = new object[] { mobileContractProductTemplate, this } }.LoadDataTemplate;
        Resources.Add("MobileContractProductTemplate", mobileContractProductTemplate);

        var broadbandProductTemplate = new DataTemplate();
        broadbandProductTemplate.LoadTemplate = new BroadbandProductTemplateLoader { root = this, parentValues = new object[] { broadbandProductTemplate, this } }.LoadDataTemplate;
        Resources.Add("BroadbandProductTemplate", broadbandProductTemplate);

        var breakdownCoverProductTemplate = new DataTemplate();
        breakdownCoverProductTemplate.LoadTemplate = new BreakdownCoverProductTemplateLoader { root = this, parentValues = new object[] { breakdownCoverProductTemplate, this } }.LoadDataTemplate;
        Resources.Add("BreakdownCoverProductTemplate", breakdownCoverProductTemplate);

        ProductDataTemplateSelector productDataTemplateSelector = new ProductDataTemplateSelector
        {
            BreakdownCoverProductTemplate = breakdownCoverProductTemplate,
            BroadbandProductTemplate = broadbandProductTemplate,
            EnergyProductTemplate = energyProductTemplate,
            HomeProductTemplate = homeProductTemplate,
            MobileContractProductTemplate = mobileContractProductTemplate,
            MortgageProductTemplate = mortgageProductTemplate,
            PetProductTemplate = petProductTemplate,
            TravelProductTemplate = travelProductTemplate,
            VehicleProductTemplate = vehicleProductTemplate,
        };
        Resources.Add("ProductDataTemplateSelector", productDataTemplateSelector);

        var navigationBar = new CustomNavigationBar();
        navigationBar.SetBinding(CustomNavigationBar.TitleProperty, new Binding("ProductViewModel.DisplayValue"));

        var closeButton = new TertiaryButton();
        closeButton.SetValue(Element.AutomationIdProperty, AutomationIdentifiers.Generic.CloseButton);
        closeButton.SetBinding(Button.CommandProperty, new Binding("CloseCommand"));
        closeButton.Style = (Style)Application.Current.Resources["CloseButton"];
        navigationBar.SetValue(CustomNavigationBar.RightBarItemProperty, closeButton);
        SetValue(ScrollingPage.NavigationBarProperty, navigationBar);

        var pageContent = new StackLayout();
        pageContent.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, new Thickness(0, -400, 0, 0));
        pageContent.SetValue(StackBase.SpacingProperty, 0d);
        pageContent.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);

        var headerBackground = new BoxView();
        headerBackground.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ProductViewModel", converter: primaryColourConverter));
        headerBackground.SetValue(VisualElement.HeightRequestProperty, 400d);
        pageContent.Children.Add(headerBackground);

        var productIllustration = new ProductIllustration();
        productIllustration.SetBinding(ProductIllustration.ProductVariantProperty, new Binding("ProductViewModel", converter: productVariantConverter));
        pageContent.Children.Add(productIllustration);

        ProductContainer.SetValue(View.MarginProperty, new Thickness(16, 40, 16, 0));
        ProductContainer.SetValue(BindableLayout.ItemTemplateSelectorProperty, productDataTemplateSelector);
        ProductContainer.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ProductDataTemplateSource"));
        pageContent.Children.Add(ProductContainer);

        var deleteButton = new TertiaryButton();
        deleteButton.SetValue(View.MarginProperty, new Thickness(16, 16, 16, 0));
        deleteButton.SetValue(Element.AutomationIdProperty, AutomationIdentifiers.Reminders.ReminderDetails.DeleteReminder);
        deleteButton.SetBinding(Button.CommandProperty, new Binding("DeleteProductCommand"));
        deleteButton.SetValue(Button.TextProperty, ZenvaRen.Core.Strings.RemindersEditScreenDeleteReminder);
        pageContent.Children.Add(deleteButton);

        SetValue(ScrollingPage.PageContentProperty, pageContent);
    }
}
