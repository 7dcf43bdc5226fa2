/*
 * Builds the quick quotes home page in code rather than XAML. It has a sign-in panel shown only
 * when sign-out is unavailable, and buttons for new car and home quick quotes. Below them is
 * either the saved quick quotes list or a placeholder when there are none. Last comes a black
 * section of website quote buttons for thirteen product types. Visibility of each part comes from
 * bindings and converters on the page's BindingContext.
 */
using CommunityToolkit.Maui.Converters;
using ZenvaRen.Core;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.UIComponents.Headers;
using ZenvaRen.Mobile.Views.Common;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace ZenvaRen.Mobile.Pages.QuickQuote
{
    public partial class QuickQuotesHomePage : LoginBasedPage, IMainTabbedPage
    {
        /// <summary>
        /// Set to this in InitializeComponent, and registered under the same name in the page's
        /// name scope.
        /// </summary>
        private QuickQuotesHomePage QuickQuotesHomePageClass;

        /// <summary>
        /// The saved quote template: one card per saved quote.
        /// </summary>
        private sealed class SavedQuoteTemplateLoader
        {
            /// <summary>
            /// Set to the page before the template is assigned; LoadDataTemplate casts it back, so
            /// it must hold a QuickQuotesHomePage.
            /// </summary>
            public object root;

            /// <summary>
            /// Runs each time the saved quotes DataTemplate creates content, so every saved quote
            /// gets its own card tree.
            /// </summary>
            public object LoadDataTemplate() => ((QuickQuotesHomePage)root).CreateSavedQuoteTemplate().CreateContent();
        }

        /// <summary>
        /// Builds the whole page in code; bindings resolve against the page's BindingContext. The
        /// -400 bottom padding on the content and the 400-high black box at the end go together, so
        /// change both at once.
        /// </summary>
        private void InitializeComponent()
        {
            var isListNotNullOrEmptyConverter = new IsListNotNullOrEmptyConverter();
            var isListNullOrEmptyConverter = new IsListNullOrEmptyConverter();
            var invertedBoolConverter = new InvertedBoolConverter();
            var localResources = new ResourceDictionary();

            var nameScope = Microsoft.Maui.Controls.Internals.NameScope.GetNameScope(this) ?? new Microsoft.Maui.Controls.Internals.NameScope();
            Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("QuickQuotesHomePageClass", this);
            if (StyleId == null)
            {
                StyleId = "QuickQuotesHomePageClass";
            }
            QuickQuotesHomePageClass = this;

            Resources = localResources;
            localResources.Add("IsListNotNullOrEmptyConverter", isListNotNullOrEmptyConverter);
            localResources.Add("IsListNullOrEmptyConverter", isListNullOrEmptyConverter);
            localResources.Add("InvertedBoolConverter", invertedBoolConverter);

            BackgroundColor = GetResourceColor("MonoWhite");
            SetValue(ScrollingPage.PageContentPaddingProperty, new Thickness(0d, 0d, 0d, 32d));

            var navigationBar = new CustomNavigationBar();
            navigationBar.SetValue(CustomNavigationBar.TitleProperty, Strings.QuickQuotesHomePageTitle);
            navigationBar.SetValue(CustomNavigationBar.TitleSizeProperty, NavigationBarTitleSize.Large);
            SetValue(ScrollingPage.NavigationBarProperty, navigationBar);

            var pageContent = new StackLayout
            {
                Padding = new Thickness(0d, 0d, 0d, -400d),
                Spacing = 0d
            };

            var newQuoteSection = new StackLayout
            {
                Spacing = 8d
            };

            var signInPanel = new StackLayout
            {
                Margin = new Thickness(16d, 24d, 16d, 0d),
                Padding = new Thickness(16d, 24d),
                BackgroundColor = GetResourceColor("MonoCharcoal")
            };
            signInPanel.SetBinding(VisualElement.IsVisibleProperty, new Binding("SignoutAvailable", converter: invertedBoolConverter));
            signInPanel.Spacing = 24d;

            var signInDisclaimerLabel = new Label
            {
                StyleClass = new List<string>(2) { "MobileMediumSemibold", "WhiteText" },
                Text = Strings.SignInDisclaimer
            };
            signInPanel.Children.Add(signInDisclaimerLabel);

            var loginButton = CreateCommandButton("LoginCommand", PrimaryButtonVariants.WhiteWithIcon);
            signInPanel.Children.Add(loginButton);
            newQuoteSection.Children.Add(signInPanel);

            var newQuoteHeader = new PageSection();
            newQuoteHeader.SetValue(PageSection.TitleProperty, Strings.QuickQuotesHomePageGetNewQuoteSectionTitle);
            newQuoteHeader.SetValue(PageSection.SubtitleProperty, Strings.QuickQuotesHomePageGetNewQuoteSectionSubtitle);
            newQuoteHeader.SetValue(PageSection.VariantProperty, PageSectionVariants.White);
            newQuoteSection.Children.Add(newQuoteHeader);

            var noSavedQuotesView = new ContentView
            {
                Margin = new Thickness(16d, 0d, 16d, 16d),
                Padding = new Thickness(16d),
                BackgroundColor = GetResourceColor("MonoLightGrey")
            };
            noSavedQuotesView.SetBinding(VisualElement.IsVisibleProperty, new Binding("SavedTopThreeQuickQuotes", converter: isListNullOrEmptyConverter));
            var noSavedQuotesLabel = new Label
            {
                StyleClass = new List<string>(1) { "MobileSmallRegular" },
                Text = Strings.QuickQuotesHomePageNoQuickQuotesSavedYet
            };
            noSavedQuotesView.Content = noSavedQuotesLabel;
            newQuoteSection.Children.Add(noSavedQuotesView);

            var newCarQuoteButton = CreateCommandButton("GetNewCarQuoteCommand", PrimaryButtonVariants.PrimaryWithIcon);
            newCarQuoteButton.Margin = new Thickness(16d, 0d, 16d, 24d);
            newQuoteSection.Children.Add(newCarQuoteButton);

            var newHomeQuoteButton = CreateCommandButton("GetNewHomeQuoteCommand", PrimaryButtonVariants.PrimaryWithIcon);
            newHomeQuoteButton.Margin = new Thickness(16d, 0d, 16d, 24d);
            newQuoteSection.Children.Add(newHomeQuoteButton);

            pageContent.Children.Add(newQuoteSection);

            var savedQuotesSection = new StackLayout
            {
                Padding = new Thickness(16d, 32d),
                BackgroundColor = GetResourceColor("MonoLightGrey")
            };
            savedQuotesSection.SetBinding(VisualElement.IsVisibleProperty, new Binding("SavedTopThreeQuickQuotes", converter: isListNotNullOrEmptyConverter));
            savedQuotesSection.Spacing = 16d;

            var savedQuotesTitleLabel = new Label
            {
                StyleClass = new List<string>(1) { "MobileLargeSemibold" },
                Text = Strings.QuickQuotesHomePageSavedQuotesSectionTitle
            };
            savedQuotesSection.Children.Add(savedQuotesTitleLabel);

            var savedQuotesList = new StackLayout();
            savedQuotesList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("SavedTopThreeQuickQuotes"));
            savedQuotesList.Spacing = 16d;

            var savedQuoteTemplate = new DataTemplate();
            var savedQuoteTemplateLoader = new SavedQuoteTemplateLoader();
            savedQuoteTemplateLoader.root = this;
            savedQuoteTemplate.LoadTemplate = savedQuoteTemplateLoader.LoadDataTemplate;
            savedQuotesList.SetValue(BindableLayout.ItemTemplateProperty, savedQuoteTemplate);

            savedQuotesSection.Children.Add(savedQuotesList);
            pageContent.Children.Add(savedQuotesSection);

            var otherQuotesSection = new StackLayout
            {
                BackgroundColor = GetResourceColor("MonoBlack"),
                Spacing = 8d
            };

            var otherQuotesHeader = new PageSection();
            otherQuotesHeader.SetValue(PageSection.TitleProperty, Strings.QuickQuotesHomePageOtherQuotesSectionTitle);
            otherQuotesHeader.SetValue(PageSection.SubtitleProperty, Strings.QuickQuotesHomePageOtherQuotesSectionSubtitle);
            otherQuotesSection.Children.Add(otherQuotesHeader);

            var websiteQuoteButtons = new StackLayout
            {
                Margin = new Thickness(16d, 0d),
                Spacing = 12d
            };
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersCarInsurancePolicy, PolicyType.Car, ProductVariants.Car);
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersTemporaryCarInsurancePolicy, PolicyType.TemporaryCarInsurance, ProductVariants.TemporaryCarInsurance);
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersMotorbikeInsurancePolicy, PolicyType.Motorbike, ProductVariants.Motorbike);
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersVanInsurancePolicy, PolicyType.Van, ProductVariants.Van);
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersHomeInsurancePolicy, PolicyType.Home, ProductVariants.Home);
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersPetInsurancePolicy, PolicyType.Pet, ProductVariants.Pet);
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersTravelInsurancePolicy, PolicyType.Travel, ProductVariants.Travel);
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersLifeInsurancePolicy, PolicyType.Life, ProductVariants.Life);
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersMortgagePolicy, PolicyType.Mortgage, ProductVariants.Mortgage);
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersBroadbandPolicy, PolicyType.Broadband, ProductVariants.Broadband);
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersMobilePolicy, PolicyType.Mobile, ProductVariants.Mobile);
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersEnergyPolicy, PolicyType.Energy, ProductVariants.Energy);
            AddQuoteToWebButton(websiteQuoteButtons, Strings.RemindersBreakdownCover, PolicyType.BreakdownCover, ProductVariants.BreakdownCover);
            otherQuotesSection.Children.Add(websiteQuoteButtons);

            pageContent.Children.Add(otherQuotesSection);

            var bottomFill = new BoxView
            {
                BackgroundColor = GetResourceColor("MonoBlack"),
                HeightRequest = 400d,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            pageContent.Children.Add(bottomFill);

            SetValue(ScrollingPage.PageContentProperty, pageContent);
            SetValue(ScrollingPage.FooterContentProperty, new ContentView());
        }

        private static Color GetResourceColor(string key)
        {
            // Needs Application.Current to be set and the key to hold a Color, otherwise it
            // throws.
            return (Color)Application.Current!.Resources[key];
        }

        private static PrimaryButton CreateCommandButton(string commandPath, PrimaryButtonVariants variant)
        {
            var button = new PrimaryButton();
            // The path is resolved against the inherited page BindingContext, so the view model
            // must expose a command under commandPath.
            button.SetBinding(Button.CommandProperty, new Binding(commandPath));
            // The button label comes from the command's Name property, so each bound command must
            // expose Name.
            button.SetBinding(Button.TextProperty, new Binding(commandPath + ".Name"));
            button.SetValue(PrimaryButton.VariantProperty, variant);
            return button;
        }

        private static void AddQuoteToWebButton(StackLayout container, string title, PolicyType policyType, ProductVariants productVariant)
        {
            var button = new QuoteToWebButton();
            button.SetValue(QuoteToWebButton.TitleProperty, title);
            // Every web quote button binds the same GetWebsiteQuoteCommand from the page's
            // BindingContext.
            button.SetBinding(QuoteToWebButton.CommandProperty, new Binding("GetWebsiteQuoteCommand"));
            // All buttons share one command and tell themselves apart only by this PolicyType
            // parameter.
            button.SetValue(QuoteToWebButton.CommandParameterProperty, policyType);
            button.SetValue(QuoteToWebButton.ProductVariantProperty, productVariant);
            container.Children.Add(button);
        }
    }
}
